using System;
using UnityEngine;

public static class TransformExtensions
{
    public static Vector3 GetSurfacePosition(this Transform transform)
    {
        Vector3 position = transform.position;
        position.y += transform.localScale.y / 2.0f;
        return position;
    }

    /// <summary>
    /// Возращает рандомный элемент из массив, который подходит под определённый признак
    /// predicate использывается для определения признака объекта возможно это реализовано тупо, но зато быстро
    /// </summary>
    /// <param name="array"></param>
    /// <param name="predicate"></param>
    /// <returns>Индекс найденного элемента</returns>
    public static int GetRandomByParameter<T>(this T[] array, Func<T, bool> predicate)
    {
        int found = -1;
        for (int i = 0; i < array.Length; i++)
        {
            if (predicate(array[i]) && UnityEngine.Random.value < 0.5f)
            {
                return i;
            }
            else if (predicate(array[i]))
            {
                if (found == -1 || UnityEngine.Random.value < 0.5f)
                {
                    found = i;
                }
            }
        }
        return found;
    }
}
