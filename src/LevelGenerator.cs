/*
 * Builds a level as a chain of bridge and island pairs starting at the origin, each bridge yawed
 * randomly relative to the previous one, with a ruby on every island except the last, which holds
 * the box. Pools are created by Initialize, which only StartGame calls. Pairs already stored in
 * Level are reused by index, and only the extra ones are drawn from pools. ContinueGame tells
 * Level the new length before generating. Both entry points end with Level.OnStartGame. After
 * placement, the environment generator and EventOnLevelGenerated receive the length.
 */
using System;
using UnityEngine;

public class LevelGenerator : Singleton<LevelGenerator>
{
    /// <summary>
    /// Prefab of the bridge. Every instance follows IPoolable interface and must be deactivated by default.
    /// </summary>
    [SerializeField] private PoolableMonoBehaviour bridgePrefab;

    /// <summary>
    /// Prefab of the Island. Every instance follows IPoolable interface and must be deactivated by default.
    /// </summary>
    [SerializeField] private Island islandPrefab;

    private Pool<PoolableMonoBehaviour> bridgesPool;

    private Pool<Island> islandsPool;

    private bool isInitialized;

    /// <summary>
    /// Subtracted from the center spacing so bridges and islands overlap slightly instead of
    /// leaving a gap.
    /// </summary>
    public const float bridgeIslandHorizontalOffset = 0.03f;
    /// <summary>
    /// Absolute yaw limit, in degrees, for the whole path.
    /// </summary>
    public const float maxYAngle = 90;
    /// <summary>
    /// Largest yaw change, in degrees, between consecutive bridges.
    /// </summary>
    public const float maxHalfTurn = 45;

    #region Level parameters

    [SerializeField] private int minLevelLength = 2;
    [SerializeField] private int randomLevelLength = 2;
    [Range(0f, 1f)] [SerializeField] private float maxAdditionalLenghtByLevel = 0.05f;

    #endregion

    #region Private methods

    private void Initialize()
    {
        if (!isInitialized)
        {
            // Both pools start with 5 instances.
            islandsPool = new Pool<Island>(islandPrefab, 5);
            bridgesPool = new Pool<PoolableMonoBehaviour>(bridgePrefab, 5);
            isInitialized = true;
        }
    }

    /// <summary>
    /// Generates bridges and islands of the given length from the start (0, 0, 0).
    /// </summary>
    private void GenerateLevel(int levelLength)
    {
        // Half lengths come from local z scale. With island z 1 and bridge z 0.5, distance = 0.5 +
        // 0.25 - 0.03 = 0.72.
        float islandHalfDistance = islandPrefab.transform.localScale.z / 2;
        float bridgeHalfDistance = bridgePrefab.transform.localScale.z / 2;

        // The same spacing is used from the previous island to the bridge and from the bridge to
        // its island.
        float distance = islandHalfDistance + bridgeHalfDistance - bridgeIslandHorizontalOffset;
        float rotation = 0;

        Level level = Level.Instance;
        level.Tower = TowerManager.Instance.GetRandomTower();

        Transform previousIsland = null;

        for (int i = 0; i < levelLength; i++)
        {
            PoolableMonoBehaviour bridge = null;
            Island island = null;
            // Level keeps Bridges and Islands at matching counts, so one check covers both lists.
            if (level.Islands.Count > i)
            {
                bridge = level.Bridges[i];
                island = level.Islands[i];
            }
            else
            {
                bridge = bridgesPool.Get();
                island = islandsPool.Get();

                level.Bridges.Add(bridge);
                level.Islands.Add(island);
            }

            // The returned yaw is fed into the next iteration, so turns accumulate along the
            // chain.
            rotation = PutBridge(previousIsland, bridge.transform, rotation, distance);
            island.transform.position = bridge.transform.position + bridge.transform.forward * distance;
            island.transform.rotation = bridge.transform.rotation;

            GameReward.Reward reward = null;
            if (i == levelLength - 1)
            {
                Box box = RewardManager.Instance.Box;
                // Adds 180 degrees of yaw to the island's rotation, so the box faces back along
                // the path.
                box.Forward = Quaternion.Euler(island.transform.eulerAngles + new Vector3(0, 180f, 0));
                reward = box;
            }
            else
                reward = RewardManager.Instance.GetRuby();

            island.Reward = reward;

            reward.transform.position = island.transform.GetSurfacePosition();

            previousIsland = island.transform;
        }

        EnvironmentGenerator.Instance.Generate(level.Islands, levelLength);

        EventOnLevelGenerated?.Invoke(levelLength);
    }

    private int GetRandomLevelLength(int level)
    {
        // With min 2, random 2, factor 0.05 and level 10, the sum lies between 2 and 4.5, and the
        // cast truncates it to 2 to 4.
        return (int)(minLevelLength +
                     UnityEngine.Random.value * randomLevelLength +
                     level * UnityEngine.Random.value * maxAdditionalLenghtByLevel);
    }

    private float PutBridge(Transform lastIsland, Transform bridge, float angle, float distance)
    {
        if (lastIsland == null)
        {
            // The first bridge sits at the origin facing +z, and the incoming angle (0) is
            // returned unchanged.
            bridge.position = Vector3.zero;
            bridge.forward = Vector3.forward;
        }
        else
        {
            // The new yaw stays within 45 degrees of the previous one, clamped to ±90. For
            // example, a previous yaw of 70 gives a range of 25 to 90.
            angle = UnityEngine.Random.Range(Mathf.Clamp(angle - maxHalfTurn, -maxYAngle, maxYAngle),
                Mathf.Clamp(angle + maxHalfTurn, -maxYAngle, maxYAngle));

            Quaternion rotation = Quaternion.Euler(0, angle, 0);
            Vector3 offset = rotation * (Vector3.forward * distance);

            // The bridge center is placed distance units from the last island's center along the
            // new heading.
            bridge.transform.position = offset + lastIsland.position;
            bridge.transform.rotation = rotation;
        }

        return angle;
    }

    #endregion

    #region Public methods

    public void StartGame(int level)
    {
        Initialize();

        GenerateLevel(GetRandomLevelLength(level));

        Level.Instance.OnStartGame();
    }

    public void ContinueGame(int level)
    {
        int newLevelLength = GetRandomLevelLength(level);

        Level.Instance.OnContinueGame(newLevelLength);
        GenerateLevel(newLevelLength);

        Level.Instance.OnStartGame();
    }

    public event Action<int> EventOnLevelGenerated;

    public Pool<PoolableMonoBehaviour> BridgesPool
    {
        get { return bridgesPool; }
    }

    public Pool<Island> IslandsPool
    {
        get { return islandsPool; }
    }

    #endregion
}
