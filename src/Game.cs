using JetBrains.Annotations;
using System;
using UnityEngine;

/// <summary>
/// Описывает текущее состояния игры
/// </summary>
public class Game : Singleton<Game>
{
    /// <summary>
    /// Вызывается при изменении текущего уровня
    /// </summary>
    public event Action<int> EventOnLevelChanged;
    /// <summary>
    /// Вызывается при изменении текущего очка
    /// </summary>
    public event Action<int> EventOnScoreChanged;
    /// <summary>
    /// Вызывается при изменении лучшего красного кольца
    /// </summary>
    public event Action<int> EventOnBestScoreChanged;

    [SerializeField]
    private int desiredLevel = 1;

    /// <summary>
    /// Текущий уровень
    /// </summary>
    private SafeInt currentLevel;

    /// <summary>
    /// Текущее очко
    /// </summary>
    private int currentScore;

    /// <summary>
    /// Уровень был изменён из облака
    /// </summary>
    private bool maxLevelWasChangedFromCloud = false;

    /// <summary>
    /// Слоты в PlayerPrefs в которых сохраняются эти значения
    /// </summary>
    public const string maxLevel = "maxLevel";
    public const string score = "score";
    public const string bestScore = "bestScore";

    protected override void Awake()
    {
        base.Awake();

        InputManager.Instance.EventOnRestartGame += OnRestartGame;
        Level.Instance.EventOnLevelCompleted += OnLevelCompleted;
        BulletsManager.Instance.EventOnBulletHitWall += OnBulletHitWall;
        BulletsManager.Instance.EventOnBulletHitTower += OnBulletHitTower;
        LeaderboardController.Instance.EventOnHighestLevelInitialized += OnCloudHighestLevelInitialized;
    }

    private void Start()
    {
        // Подписка в Start: игрок и его спутники сбрасываются раньше, чем строится новый уровень
        InputManager.Instance.EventOnContinueGame += OnContinueGame;
        LevelGenerator.Instance.StartGame(CurrentLevel);
        CurrentScore = Score;
    }

    /// <summary>
    /// Рестарт игры
    /// </summary>
    private void OnRestartGame()
    {
        CurrentScore = 0;
    }

    /// <summary>
    /// Пуля попала в стену
    /// </summary>
    private void OnBulletHitWall()
    {
        CheckBestScore();
        Score = 0;
    }

    /// <summary>
    /// Пуля попала в башню
    /// </summary>
    /// <param name="points">Сколько очков нужно добавить</param>
    private void OnBulletHitTower(int points)
    {
        CurrentScore += points;
    }

    /// <summary>
    /// Игрок сдаётся и переходит к максимальному уровню
    /// </summary>
    public void OnContinueGame()
    {
        CurrentLevel = MaxLevel;
        LevelGenerator.Instance.ContinueGame(CurrentLevel);
    }

    /// <summary>
    /// Уровень был пройден
    /// </summary>
    private void OnLevelCompleted()
    {
        CheckBestScore();
        Score = currentScore;
        MaxLevel = currentLevel.Value + 1;
    }

    /// <summary>
    /// Метод проверяет побил ли игрок свой лучший результат в красных кольцах
    /// </summary>
    private void CheckBestScore()
    {
        if (currentScore > BestScore)
        {
            BestScore = currentScore;
        }
    }

    /// <summary>
    /// Получено максимальное пройденный уровень из облака
    /// </summary>
    /// <param name="level">Максимальный пройденный уровень из облака</param>
    private void OnCloudHighestLevelInitialized(int level)
    {
        if (level > MaxLevel)
        {
            MaxLevel = level;
            maxLevelWasChangedFromCloud = true;
        }
    }

    /// <summary>
    /// Текущий уровень
    /// </summary>
    public int CurrentLevel
    {
        get
        {
            if (currentLevel == null)
            {
                currentLevel = new SafeInt(0);
                if (desiredLevel != -1)
                {
                    currentLevel.Value = desiredLevel;
                    MaxLevel = desiredLevel;
                }
                else
                {
                    currentLevel.Value = MaxLevel;
                }
                return currentLevel.Value;
            }
            return currentLevel.Value;
        }

        private set
        {
            currentLevel.Value = value;
            EventOnLevelChanged?.Invoke(value);
        }
    }

    /// <summary>
    /// Текущее очко
    /// </summary>
    public int CurrentScore
    {
        get
        {
            return currentScore;
        }

        set
        {
            currentScore = value;
            EventOnScoreChanged?.Invoke(value);
        }
    }

    /// <summary>
    /// Максимальный пройденный уровень
    /// </summary>
    public int MaxLevel
    {
        get { return PlayerPrefs.GetInt(maxLevel, 1); }

        private set
        {
            if (maxLevelWasChangedFromCloud)
            {
                maxLevelWasChangedFromCloud = false;
            }
            else
            {
                PlayerPrefs.SetInt(maxLevel, value);
            }
        }
    }

    /// <summary>
    /// Сколько набрано очков до проигрышы
    /// </summary>
    public int Score
    {
        get { return PlayerPrefs.GetInt(score, 0); }

        private set { PlayerPrefs.SetInt(score, value); }
    }

    /// <summary>
    /// Лучший результата красных колец в одной игре
    /// </summary>
    public int BestScore
    {
        get { return PlayerPrefs.GetInt(bestScore, 0); }

        private set
        {
            PlayerPrefs.SetInt(bestScore, value);
            EventOnBestScoreChanged?.Invoke(value);
        }
    }
}
