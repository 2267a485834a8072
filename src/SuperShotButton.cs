/*
 * Drives one on-screen button that either fires the player's supershot or offers a rewarded video
 * for an extra one. The state field decides what a supershot input does: SUPERSHOT raises
 * EventOnSupershot, and VIDEO asks RewardedVideoShower to show an ExtraSupershot video. When
 * player shooting reports supershot index 0 as reached, the button switches to SUPERSHOT with its
 * start colours. When the supershot is disabled, the button returns to a dimmed VIDEO state with
 * the video icon during gameplay if a video is available, and otherwise hides. Video-loaded and
 * video-skipped events show or hide the button depending on video availability and whether the
 * player already holds a supershot.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class SuperShotButton : Singleton<SuperShotButton>
{
    private enum State
    {
        SUPERSHOT,
        VIDEO
    }

    [Header("Refereces")]
    [SerializeField] private Image[] imagesToTint = null;
    [SerializeField] private GameObject videoIcon = null;

    [Header("Settings")]
    [SerializeField] private Color inactiveTint;
    private Color[] imagesStartColors;
    /// <summary>
    /// Defaults to SUPERSHOT, the first enum value, until a video offer switches it.
    /// </summary>
    private State state;
    private bool playerHasSuperShot;

    public event Action EventOnSupershot;

    protected override void Awake()
    {
        base.Awake();

        InputManager.Instance.EventOnStartGame += OnStartGame;
        InputManager.Instance.EventOnSuperShot += OnSuperShot;

        RewardedVideoShower.Instance.EventOnVideoLoaded += OnRewardedVideoLoaded;
        RewardedVideoShower.Instance.EventOnExtraSupershotVideoSkipped += OnVideoSkipped;

        Player.Instance.PlayerShooting.EventOnSuperShotHasReached += OnPlayerHasReachedSuperShot;
        Player.Instance.PlayerShooting.EventOnSuperShotDisabled += OnPlayerSuperShotDisabled;
    }

    private void Start()
    {
        // Start colours are captured once, so SetTint always multiplies from them and tints never
        // compound.
        imagesStartColors = new Color[imagesToTint.Length];
        for (int i = 0; i < imagesStartColors.Length; i++)
        {
            imagesStartColors[i] = imagesToTint[i].color;
        }

        // Starts hidden; only start-game, video-loaded or supershot-reached handlers show it
        // again.
        gameObject.SetActive(false);
    }

    private void OnStartGame()
    {
        if (RewardedVideoShower.Instance.HasVideo)
            CheckAndEnableVideoButton();
    }

    private void OnSuperShot()
    {
        switch (state)
        {
            case State.SUPERSHOT:
                if (EventOnSupershot != null)
                    EventOnSupershot();
                break;

            case State.VIDEO:
                RewardedVideoShower.Instance.Show(RewardType.ExtraSupershot);
                break;
        }
    }

    private void OnVideoSkipped()
    {
        if (RewardedVideoShower.Instance.HasVideo == false)
            gameObject.SetActive(false);
    }

    private void OnRewardedVideoLoaded()
    {
        if (!playerHasSuperShot)
            CheckAndEnableVideoButton();
    }

    private void OnPlayerHasReachedSuperShot(int index)
    {
        // Only index 0 activates the button; other indices are ignored.
        if (index == 0)
        {
            if (!gameObject.activeSelf)
                gameObject.SetActive(true);

            playerHasSuperShot = true;
            if (state == State.VIDEO)
            {
                state = State.SUPERSHOT;

                videoIcon.SetActive(false);
                SetTint(Color.white);
            }
        }
    }

    private void OnPlayerSuperShotDisabled()
    {
        playerHasSuperShot = false;

        if (InputManager.Instance.CurrentState == GameState.GAMEPLAY && RewardedVideoShower.Instance.HasVideo)
            EnableVideoButton();
        else
            gameObject.SetActive(false);
    }

    private void SetTint(Color tint)
    {
        for (int i = 0; i < imagesToTint.Length; i++)
        {
            // White restores the start colour; an inactiveTint of (0.5, 0.5, 0.5, 1) on a white
            // image gives half brightness at full alpha.
            imagesToTint[i].color = imagesStartColors[i] * tint;
        }
    }

    private void CheckAndEnableVideoButton()
    {
        if (!gameObject.activeSelf)
            gameObject.SetActive(true);

        // Already in VIDEO means the tint and icon are already set, so they are not reapplied.
        if (state != State.VIDEO)
            EnableVideoButton();
    }

    private void EnableVideoButton()
    {
        state = State.VIDEO;
        SetTint(inactiveTint);
        videoIcon.SetActive(true);
    }
}
