/*
 * Keeps inactive copies of one prefab on a stack. Get pops a copy, or instantiates a new one when
 * the stack is empty, and every item passes through OnGet or OnPut on its way out or in.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Пул копий одного префаба
/// </summary>
public class Pool<T> where T : MonoBehaviour, IPoolable
{
    private T prefab;
    private Stack<T> free = new Stack<T>();

    public Pool(T prefab, int startCount)
    {
        this.prefab = prefab;
        for (int i = 0; i < startCount; i++)
        {
            Put(Object.Instantiate(prefab));
        }
    }

    public T Get()
    {
        T item = free.Count > 0 ? free.Pop() : Object.Instantiate(prefab);
        item.OnGet();
        return item;
    }

    public void Put(T item)
    {
        item.OnPut();
        free.Push(item);
    }
}
