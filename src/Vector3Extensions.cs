using UnityEngine;

public static class Vector3Extensions
{
    /// <summary>
    /// Используется плавное изменение по-осевно, в отличие от того, что юзается внутри Vector3.Lerp
    /// </summary>
    /// <param name="from"></param>
    /// <param name="to"></param>
    /// <param name="percent"></param>
    /// <returns></returns>
    public static Vector3 Slerp(Vector3 from, Vector3 to, float percent)
    {
        Vector3 vector3 = new Vector3();
        for (int i = 0; i < 3; i++)
        {
            vector3[i] = Mathf.SmoothStep(from[i], to[i], percent);
        }

        return vector3;
    }

    public static Vector3 Multiply(this Vector3 a, Vector3 b)
    {
        return new Vector3(a.x * b.x, a.y * b.y, a.z * b.z);
    }

    public static Vector2 ToXZ(this Vector3 v)
    {
        return new Vector2(v.x, v.z);
    }
}
