/*
 * Fires simple bullets at a fixed rate while shooting input is held, and charges a supershot by
 * hold time, shown by blending the head mask color from startColor toward supershotColor. Holding
 * for supershotIn seconds activates the supershot; releasing early drains the charge over the same
 * time it was held. While active, the supershot input fires it through BulletsManager and restores
 * the start color. A rewarded-video event grants it directly, and a player reset clears all of
 * this state.
 */
using System;
using UnityEngine;

public class PlayerShooting : MonoBehaviour
{
    #region Serialized Fields

    [Header("References")]
    [SerializeField] private Transform muzzle;
    [SerializeField] private Animator animator;
    [SerializeField] private PaintableMask head;
    [SerializeField] private Player player;

    [Header("Colors")]
    [SerializeField] private Color32 startColor;
    [SerializeField] private Color32 supershotColor;
    [SerializeField] private int headMaskIndex;

    [Header("Settings")]
    [SerializeField] private float fireRate = 0.5f;
    [SerializeField] private float supershotIn = 1f;

    #endregion

    #region Animator parameters

    public const string SHOT = "Shot";
    public const string SUPER_SHOT = "SuperShot";

    #endregion

    #region Private fields

    private float lastShotTime;
    /// <summary>
    /// While holding, this is the press time; after release, it is the future moment when the
    /// charge reaches zero.
    /// </summary>
    private float startShootingTime;
    private bool handleSupershot;
    private bool isSupershotActive;
    private bool isShooting;

    #endregion

    #region Events

    public event Action EventOnGotSupershot;
    public event Action EventOnSupershot;
    /// <summary>
    /// Supershot is ready; 0 is the player's own supershot
    /// </summary>
    public event Action<int> EventOnSuperShotHasReached;
    public event Action EventOnSuperShotDisabled;

    #endregion

    #region Initialization

    private void Awake()
    {
        InputManager.Instance.EventOnStartShooting += OnStartShooting;
        InputManager.Instance.EventOnEndShooting += OnEndShooting;
        InputManager.Instance.EventOnSuperShot += OnSuperShot;
        RewardedVideoShower.Instance.EventOnExtraSupershotVideoWathced += OnGotSupershot;
    }

    private void Start()
    {
        player.EventOnPlayerReseted += OnPlayerReseted;
        head.Paint(startColor, headMaskIndex);
    }

    #endregion

    #region Event handlers

    private void OnSuperShot()
    {
        if (isSupershotActive)
        {
            // The supershot is consumed only if BulletsManager accepts the shot.
            if (BulletsManager.Instance.ShotSupershot(muzzle.position, muzzle.forward))
            {
                isSupershotActive = false;
                head.Paint(startColor, headMaskIndex);
                EventOnSupershot?.Invoke();
                EventOnSuperShotDisabled?.Invoke();
            }
        }
    }

    private void OnStartShooting()
    {
        isShooting = true;
        startShootingTime = Time.time;
        // With a supershot already active, charging is skipped so the head keeps the full color.
        handleSupershot = !isSupershotActive;
    }

    private void OnEndShooting()
    {
        if (isShooting)
        {
            isShooting = false;
            // A press at 10 s and a release at 10.6 s give 11.2. Progress is then (11.2 - now) /
            // supershotIn, falling from 0.6 to 0 at 11.2 when supershotIn is 1.
            startShootingTime = Time.time + (Time.time - startShootingTime);
            handleSupershot = !isSupershotActive;
        }
    }

    #endregion

    private void Update()
    {
        if (isShooting)
        {
            // lastShotTime moves only on an accepted shot, so a refused shot is retried on the
            // next frame.
            if (lastShotTime + fireRate < Time.time)
            {
                if (BulletsManager.Instance.ShootSimpleBullet(muzzle.position, muzzle.forward))
                {
                    animator.SetTrigger(SHOT);
                    lastShotTime = Time.time;
                }
            }
        }

        if (handleSupershot)
        {
            // Counts up from the press while holding, and counts down toward the drain moment
            // after release.
            float supershotProgress = isShooting ? (Time.time - startShootingTime) : (startShootingTime - Time.time);
            supershotProgress /= supershotIn;

            // Once fully drained, handling stops after this frame paints the start color.
            if (supershotProgress < 0)
            {
                supershotProgress = 0;
                handleSupershot = false;
            }
            else if (supershotProgress > 1)
            {
                supershotProgress = 1;
                // OnGotSupershot turns handling off, and the paint below at progress 1 repeats the
                // supershot color.
                OnGotSupershot();
            }

            head.Paint(Color.Lerp(startColor, supershotColor, supershotProgress), headMaskIndex);
        }
    }

    private void OnGotSupershot()
    {
        isSupershotActive = true;
        handleSupershot = false;
        head.Paint(supershotColor, headMaskIndex);
        EventOnGotSupershot?.Invoke();
        EventOnSuperShotHasReached?.Invoke(0);
    }

    private void OnPlayerReseted()
    {
        isShooting = false;
        isSupershotActive = false;
        handleSupershot = false;
        head.Paint(startColor, headMaskIndex);
        // Raised on every reset, even when no supershot was active.
        EventOnSuperShotDisabled?.Invoke();
    }
}
