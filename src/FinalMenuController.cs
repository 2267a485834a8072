/*
 * Decides what appears when a round ends. When the last bullet is destroyed, it offers the
 * second-chance view if rubies or a rewarded video make it possible, and otherwise shows the
 * failure menu. A completed level goes straight to the success menu. Accepting the second chance
 * hides the view and raises EventOnResumeGame, which BackgroundController answers with a fade-out.
 * Declining it shows the failure menu. Continue and restart hide the menu.
 */
using UnityEngine;

public class FinalMenuController : Singleton<FinalMenuController>
{
    [Header("References")]
    [SerializeField] SecondChanceView secondChanceView = null;
    [SerializeField] FinalMenu finalMenu = null;

    public event System.Action EventOnResumeGame;

    protected override void Awake()
    {
        base.Awake();

        Singleton<BulletsManager>.Instance.EventOnLastBulletDestroyed += OnGameOver;
        Singleton<Level>.Instance.EventOnLevelCompleted += OnLevelCompleted;

        Singleton<InputManager>.Instance.EventOnContinueGame += DisableFinalMenu;
        Singleton<InputManager>.Instance.EventOnRestartGame += DisableFinalMenu;

        secondChanceView.EventOnContinueGame += OnRewardedVideoWatched;
        secondChanceView.EventOnNotContinueGame += OnRewardedVideoSkipped;
    }

    void OnGameOver()
    {
        // IsReady is true when the ruby count covers the price or a rewarded video is available.
        if (secondChanceView.IsReady) secondChanceView.gameObject.SetActive(true);
        else finalMenu.Enable(false);
    }

    void OnLevelCompleted()
    {
        finalMenu.Enable(true);
    }

    void DisableFinalMenu()
    {
        finalMenu.gameObject.SetActive(false);
    }

    void OnRewardedVideoWatched()
    {
        secondChanceView.gameObject.SetActive(false);
        EventOnResumeGame?.Invoke();
    }

    void OnRewardedVideoSkipped()
    {
        secondChanceView.gameObject.SetActive(false);
        finalMenu.Enable(false);
    }
}
