/*
 * Scatters decorations around the first length islands. Each island gets decorationsByIsland
 * pieces from a BatchPool, placed at a random bearing and a random distance between minDistance
 * and maxDistance from its centre, then given a random yaw. All Get calls sit between the pool's
 * OnStartPooling and OnEndPooling.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Расставляет декорации вокруг островов уровня
/// </summary>
public class EnvironmentGenerator : Singleton<EnvironmentGenerator>
{
    /// <summary>
    /// Prefabs of the decorations. Every instance follows IPoolable interface.
    /// </summary>
    [SerializeField] private PoolableMonoBehaviour[] decorationPrefabs;

    [Header("Settings")]
    [SerializeField] private int decorationsByIsland = 2;
    [SerializeField] private float minDistance = 0.8f;
    [SerializeField] private float maxDistance = 1.5f;

    private BatchPool<PoolableMonoBehaviour> pool;

    public void Generate(List<Island> islands, int length)
    {
        // The pool is created only on the first call, sized from that call: 10 islands × 2
        // decorations gives 20.
        if (pool == null)
            pool = new BatchPool<PoolableMonoBehaviour>(decorationPrefabs, length * decorationsByIsland);

        pool.OnStartPooling();

        // islands must hold at least length entries, or islands[i] throws.
        for (int i = 0; i < length; i++)
        {
            for (int j = 0; j < decorationsByIsland; j++)
            {
                var decoration = pool.Get().transform;
                decoration.position = islands[i].transform.position +
                    QuaternionExtensions.RandomYRotation() * (Vector3.forward * Random.Range(minDistance, maxDistance));
                decoration.rotation = QuaternionExtensions.RandomYRotation();
            }
        }

        pool.OnEndPooling();
    }
}
