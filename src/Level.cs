using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Ведёт уровень: башня на текущем острове, награда на её вершине, переезд игрока к следующему
/// острову, стены у моста, рестарт и продолжение
/// </summary>
public class Level : Singleton<Level>
{
    /// <summary>
    /// Вызывается, когда открыта награда последнего острова
    /// </summary>
    public event Action EventOnLevelCompleted;
    /// <summary>
    /// Вызывается, когда игрок добрался до острова
    /// </summary>
    public event Action EventOnEndIslandTransition;
    /// <summary>
    /// Вызывается, когда открыта награда острова; передаёт её рубины
    /// </summary>
    public event Action<int> EventOnIslandCleared;
    /// <summary>
    /// Прежняя и новая башня уровня
    /// </summary>
    public event Action<Tower, Tower> EventOnTowerChanged;

    [Header("Settings")]
    [SerializeField] private int minTowerCount = 8;
    [SerializeField] private int randomTowerCount = 6;

    private Tower tower;
    private Carrier carrier;
    private int currentIsland;
    private GameReward.Reward currentReward;
    private List<int> towerCounts = new List<int>();

    public List<Island> Islands { get; } = new List<Island>();

    public List<PoolableMonoBehaviour> Bridges { get; } = new List<PoolableMonoBehaviour>();

    public Tower Tower
    {
        get { return tower; }
        set
        {
            Tower former = tower;
            if (former != null && former != value)
                former.Disable();

            tower = value;
            EventOnTowerChanged?.Invoke(former, value);
        }
    }

    /// <summary>
    /// Подписка в Start: игрок, стены и панель островов сбрасываются раньше, чем уровень начнётся заново
    /// </summary>
    private void Start()
    {
        carrier = Singleton<Player>.Instance.GetComponent<Carrier>();
        carrier.EventOnTripCompleted += OnTripCompleted;

        Singleton<InputManager>.Instance.EventOnRestartGame += OnRestartGame;
    }

    #region Public methods

    /// <summary>
    /// Начинает сгенерированный уровень с первого острова
    /// </summary>
    public void OnStartGame()
    {
        towerCounts.Clear();
        for (int i = 0; i < Islands.Count; i++)
            towerCounts.Add(minTowerCount + UnityEngine.Random.Range(0, randomTowerCount + 1));

        currentIsland = 0;
        tower.Build(SurfacePosition(0), towerCounts[0], Islands[0].Reward);
        EnterIsland();
    }

    /// <summary>
    /// Возвращает в пулы лишние острова, мосты и награды перед генерацией нового уровня
    /// </summary>
    public void OnContinueGame(int newLength)
    {
        PoolRubies();
        // Сундук остаётся тем же, но больше не едет вместе с башней
        Islands[Islands.Count - 1].Reward.transform.SetParent(null);

        for (int i = Islands.Count - 1; i >= newLength; i--)
        {
            LevelGenerator.Instance.IslandsPool.Put(Islands[i]);
            LevelGenerator.Instance.BridgesPool.Put(Bridges[i]);
            Islands.RemoveAt(i);
            Bridges.RemoveAt(i);
        }
    }

    #endregion

    #region Private methods

    private Vector3 SurfacePosition(int island)
    {
        return Islands[island].transform.GetSurfacePosition();
    }

    private void EnterIsland()
    {
        currentReward = Islands[currentIsland].Reward;
        currentReward.EventOnOpened += OnRewardOpened;

        Obstacles.Instance.Enable(Bridges[currentIsland].transform.position);
        EventOnEndIslandTransition?.Invoke();
    }

    private void OnRewardOpened()
    {
        currentReward.EventOnOpened -= OnRewardOpened;

        EventOnIslandCleared?.Invoke(currentReward.Amount);
        Obstacles.Instance.Disable();

        if (currentIsland == Islands.Count - 1)
        {
            EventOnLevelCompleted?.Invoke();
        }
        else
        {
            currentReward.Pool();
            carrier.Carry(Bridges[currentIsland].transform.position, Islands[currentIsland].transform.position,
                Bridges[currentIsland + 1].transform.position);
        }
    }

    private void OnTripCompleted()
    {
        currentIsland++;
        tower.Build(SurfacePosition(currentIsland), towerCounts[currentIsland], Islands[currentIsland].Reward);
        EnterIsland();
    }

    /// <summary>
    /// Уровень заново с первого острова с новыми наградами
    /// </summary>
    private void OnRestartGame()
    {
        currentReward.EventOnOpened -= OnRewardOpened;
        PoolRubies();

        int last = Islands.Count - 1;
        for (int i = 0; i <= last; i++)
        {
            var reward = i == last ? RewardManager.Instance.Box : RewardManager.Instance.GetRuby();
            reward.transform.SetParent(null);
            reward.transform.position = SurfacePosition(i);
            Islands[i].Reward = reward;
        }

        currentIsland = 0;
        tower.Rebuild(SurfacePosition(0), towerCounts[0], Islands[0].Reward);
        EnterIsland();
    }

    /// <summary>
    /// Рубины, которые ещё не открыты, возвращаются в пул
    /// </summary>
    private void PoolRubies()
    {
        for (int i = 0; i < Islands.Count - 1; i++)
        {
            if (Islands[i].Reward.gameObject.activeSelf)
                Islands[i].Reward.Pool();
        }
    }

    #endregion
}
