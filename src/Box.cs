/*
 * A reward box that, on opening, sets the animator's opening flag and turns from its current
 * rotation to the stored Forward rotation over rotationTime seconds. Its Update steps the turn.
 * Two public methods, whose names mark them as animation-event handlers, play confetti with a
 * sound and raise EventOnOpened. OnGet clears the opening state so a reused box starts closed. A
 * color theme change repaints two regions of the mask and tints the shot particles.
 */
using System;
using UnityEngine;

public class Box : GameReward.Reward
{
    #region Serialized fields

    [Header("References")]
    [SerializeField] private ParticleSystem shotParticles;
    [SerializeField] private Animator animator;
    [SerializeField] protected PaintableMask paintable;
    [SerializeField] private ParticleSystem[] confetti;

    [Header("Settings")]
    [SerializeField] protected int evenIndex = 1;
    [SerializeField] protected int oddIndex;
    [SerializeField] private float rotationTime;

    [Header("Audio")]
    [SerializeField] private AudioClip openingSound;

    #endregion

    #region Animator parameters

    public const string isOpening = "isOpening";

    #endregion

    #region Private fields

    private Interpolator<Quaternion> rotationInterpolator = new Interpolator<Quaternion>(Quaternion.Lerp);
    private bool isOpeningRotation;
    private Quaternion forward;

    #endregion

    #region Events

    public override event Action EventOnOpened;

    #endregion

    /// <summary>
    /// The setter also snaps the transform, so a box placed by assigning Forward already faces that
    /// way before it opens.
    /// </summary>
    public Quaternion Forward
    {
        get { return forward; }
        set
        {
            forward = value;
            transform.rotation = value;
        }
    }

    #region Initialization

    private void Awake()
    {
        // Paint happens only when the theme manager raises its event, not on spawn.
        ColorThemeManager.Instance.EventOnColorThemeChanged += OnColorThemeChanged;
    }

    protected override void OnOpen()
    {
        animator.SetBool(isOpening, true);

        // The start is captured now, so the turn begins from whatever rotation the box has at the
        // moment of opening.
        rotationInterpolator.Reuse(transform.rotation, Forward);

        isOpeningRotation = true;
    }

    private void Update()
    {
        if (isOpeningRotation)
        {
            // Completion is checked before stepping, so the flag clears on the frame after the
            // last step is applied.
            if (rotationInterpolator.IsInterpolated)
                isOpeningRotation = false;
            else
                transform.rotation = rotationInterpolator.Interpolate(Time.deltaTime / rotationTime);
        }
    }

    #endregion

    protected override void OnShot()
    {
        shotParticles.Play();
    }

    public override void Pool()
    {
        // Pooling here only deactivates the object through OnPut.
        OnPut();
    }

    public override void OnGet()
    {
        base.OnGet();

        isOpeningRotation = false;
        animator.SetBool(isOpening, false);
    }

    protected virtual void OnColorThemeChanged(ColorTheme theme)
    {
        // evenIndex and oddIndex pick which color groups of the PaintableMask receive each theme
        // color.
        paintable.Paint(theme.evenColor, evenIndex);
        paintable.Paint(theme.oddColor, oddIndex);

        // MainModule is a struct wrapper, but setting startColor on it writes through to the
        // particle system.
        ParticleSystem.MainModule mainModule = shotParticles.main;
        mainModule.startColor = new ParticleSystem.MinMaxGradient(theme.evenColor);
    }

    public void AnimationEventOnPlayConfetti()
    {
        foreach (var part in confetti)
            part.Play();

        AudioManager.Instance.Play(openingSound);
    }

    public void AnimationEventOnOpened()
    {
        EventOnOpened?.Invoke();
    }
}
