/*
 * Relays events from the assigned IInput source to the rest of the game and keeps CurrentState up
 * to date. Awake subscribes to the input source and to the BulletsManager, FinalMenuController and
 * Level singletons. Each handler that changes the state sets it before raising its own event, so
 * subscribers already see the new state. The first shot from the menu starts the game, and shots
 * on the final screen are ignored. Island clears and arrivals switch between GAMEPLAY and
 * TRANSITION only from the matching state.
 */
using System;
using UnityEngine;

/// <summary>
/// Превращает ввод игрока в события игры и следит за её состоянием
/// </summary>
public class InputManager : Singleton<InputManager>
{
    /// <summary>
    /// Must be assigned in the Inspector; Awake dereferences it without a check.
    /// </summary>
    [SerializeField] private IInput input;

    public event Action EventOnStartGame;
    public event Action EventOnStartShooting;
    public event Action EventOnEndShooting;
    public event Action EventOnSuperShot;
    public event Action EventOnMenu;
    public event Action EventOnRestartGame;
    public event Action EventOnContinueGame;
    public event Action EventOnOpenSettings;
    public event Action EventOnCloseSettings;
    public event Action EventOnEscapeButton;

    public GameState CurrentState { get; private set; } = GameState.MENU;

    protected override void Awake()
    {
        base.Awake();

        input.EventOnPlayerStartShooting += OnPlayerStartShooting;
        input.EventOnPlayerEndShooting += () => EventOnEndShooting?.Invoke();
        input.EventOnSuperShot += () => EventOnSuperShot?.Invoke();
        input.EventOnOpenSettings += () => EventOnOpenSettings?.Invoke();
        input.EventOnMenu += OnMenu;
        input.EventOnRestartGame += OnRestartGame;
        input.EventOnContinueGame += OnContinueGame;

        // Instance finds each of these singletons in the scene if its own Awake has not run yet,
        // so the order of Awake calls does not matter here.
        Singleton<BulletsManager>.Instance.EventOnBulletHitWall += OnBulletHitWall;
        Singleton<FinalMenuController>.Instance.EventOnResumeGame += () => CurrentState = GameState.GAMEPLAY;
        Singleton<Level>.Instance.EventOnIslandCleared += OnIslandCleared;
        Singleton<Level>.Instance.EventOnEndIslandTransition += OnEndIslandTransition;
        Singleton<Level>.Instance.EventOnLevelCompleted += () => CurrentState = GameState.FINAL_SCREEN;
    }

    private void Update()
    {
        // Escape is read straight from Unity's Input, not from the IInput source, and it changes
        // no state.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            EventOnEscapeButton?.Invoke();
        }
    }

    /// <summary>
    /// Кнопка закрытия настроек
    /// </summary>
    public void ButtonListenerCloseSettings()
    {
        EventOnCloseSettings?.Invoke();
    }

    private void OnPlayerStartShooting()
    {
        // Экран результата перекрывает поле касаний
        if (CurrentState == GameState.FINAL_SCREEN)
            return;

        // The tap that leaves the menu raises EventOnStartGame and then also EventOnStartShooting.
        if (CurrentState == GameState.MENU)
        {
            CurrentState = GameState.GAMEPLAY;
            EventOnStartGame?.Invoke();
        }

        EventOnStartShooting?.Invoke();
    }

    private void OnMenu()
    {
        CurrentState = GameState.MENU;
        EventOnMenu?.Invoke();
    }

    private void OnRestartGame()
    {
        CurrentState = GameState.GAMEPLAY;
        EventOnRestartGame?.Invoke();
    }

    private void OnContinueGame()
    {
        CurrentState = GameState.GAMEPLAY;
        EventOnContinueGame?.Invoke();
    }

    /// <summary>
    /// Игра окончена: стрельба прекращается до экрана результата
    /// </summary>
    private void OnBulletHitWall()
    {
        // After this, OnPlayerStartShooting ignores taps until menu, restart, continue or resume
        // sets another state.
        CurrentState = GameState.FINAL_SCREEN;
        EventOnEndShooting?.Invoke();
    }

    private void OnIslandCleared(int rubies)
    {
        // A clear that comes outside gameplay, for example on the final screen, leaves the state
        // unchanged.
        if (CurrentState == GameState.GAMEPLAY)
            CurrentState = GameState.TRANSITION;
    }

    private void OnEndIslandTransition()
    {
        if (CurrentState == GameState.TRANSITION)
            CurrentState = GameState.GAMEPLAY;
    }
}
