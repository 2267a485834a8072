/*
 * A full-screen image that fades in on game over, on level completion and when settings open, and
 * fades out on continue, restart, resume and settings close. FadeIn and FadeOut only set the
 * direction and restart the shared ColorInterpolator. Update then advances it each frame and, on
 * the frame it finishes, either hides the object and raises EventOnFadedOut or raises
 * EventOnFadedIn.
 */
using UnityEngine;
using UnityEngine.UI;

public class BackgroundController : Singleton<BackgroundController>
{
    [Header("References")]
    [SerializeField] Image image = null;
    [Header("Settings")]
    [SerializeField] float time = 0.5f;
    [SerializeField] Color startColor = default;
    [SerializeField] Color endColor = default;

    bool isFadeOutInterpolation;
    ColorInterpolator colorInterpolator = new ColorInterpolator(Color.Lerp);

    public System.Action EventOnFadedOut;
    public System.Action EventOnFadedIn;

    protected override void Awake()
    {
        base.Awake();

        Singleton<BulletsManager>.Instance.EventOnLastBulletDestroyed += FadeIn;
        Singleton<Level>.Instance.EventOnLevelCompleted += FadeIn;

        Singleton<InputManager>.Instance.EventOnContinueGame += FadeOut;
        Singleton<InputManager>.Instance.EventOnRestartGame += FadeOut;

        Singleton<FinalMenuController>.Instance.EventOnResumeGame += FadeOut;

        Singleton<InputManager>.Instance.EventOnCloseSettings += FadeOut;
        Singleton<InputManager>.Instance.EventOnOpenSettings += FadeIn;

        // Starts hidden. FadeOut does not reactivate the object, so a fade-out only progresses
        // while the overlay is already showing.
        gameObject.SetActive(false);
    }

    void Update()
    {
        if (!colorInterpolator.IsInterpolated)
        {
            // Each frame passes its share of the fade duration; with time 0.5 and a 0.016 s frame
            // that share is 0.032.
            image.color = colorInterpolator.Interpolate(Time.deltaTime / time);
            // Checked again after Interpolate so that the end event fires exactly once, on the
            // frame the interpolation completes.
            if (colorInterpolator.IsInterpolated)
            {
                if (isFadeOutInterpolation)
                {
                    gameObject.SetActive(false);
                    EventOnFadedOut?.Invoke();
                }
                else
                {
                    EventOnFadedIn?.Invoke();
                }
            }
        }
    }

    public void FadeIn()
    {
        isFadeOutInterpolation = false;
        gameObject.SetActive(true);
        colorInterpolator.FadeIn(startColor, endColor);
    }

    public void FadeOut()
    {
        isFadeOutInterpolation = true;
        colorInterpolator.FadeOut(startColor, endColor);
    }
}
