/*
 * Pools instances of prefabs picked at random, reused in batches. OnStartPooling resets the cursor
 * and shuffles the list. Get hands out instances in list order from the cursor and creates new
 * ones when the list runs out. OnEndPooling calls OnPut on every instance that was not handed out.
 */
using System.Collections.Generic;
using UnityEngine;

public class BatchPool<T> where T : MonoBehaviour, IPoolable
{
    private T[] prefabs;
    /// <summary>
    /// Counts instances handed out since OnStartPooling; entries before this index are in use.
    /// </summary>
    private int lastActive = 0;

    private List<T> instances = new List<T>();

    public BatchPool(T[] prefabs, int startCount)
    {
        this.prefabs = prefabs;
        for (int i = 0; i < startCount; i++)
        {
            instances.Add(GameObject.Instantiate(prefabs.GetRandom()));
        }
    }

    public T Get()
    {
        T elem = null;

        if (lastActive < instances.Count)
        {
            elem = instances[lastActive];
        }
        else
        {
            elem = GameObject.Instantiate(prefabs.GetRandom());
            instances.Add(elem);
        }
        lastActive++;
        elem.OnGet();
        return elem;
    }

    public void OnStartPooling()
    {
        lastActive = 0;

        for (int i = 0; i < instances.Count; i++)
        {
            // Swaps each slot with a random slot, possibly itself, so reuse order varies between
            // batches.
            int otherIndex = Random.Range(0, instances.Count);

            T other = instances[i];
            instances[i] = instances[otherIndex];
            instances[otherIndex] = other;
        }
    }

    public void OnEndPooling()
    {
        // Instances before lastActive were handed out this batch and stay active.
        for (int i = lastActive; i < instances.Count; i++)
        {
            instances[i].OnPut();
        }
    }
}
