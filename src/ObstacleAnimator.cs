/*
 * Slides the object vertically by wallHeight and runs a one-shot callback when the slide ends.
 * EnableAnimation drops the object by wallHeight at once and, after startDelay seconds, raises it
 * back to its original height. DisableAnimation lowers it from its current height and does not
 * reset the delay. Update runs whichever move delegate was chosen last.
 */
using System;
using UnityEngine;

public class ObstacleAnimator : MonoBehaviour
{
    [SerializeField] private float speed = 4;
    [SerializeField] private float startDelay = 1;
    public const float wallHeight = 0.049f;
    private SmoothFinishInterpolator<float> moveUpInterpolator = new SmoothFinishInterpolator<float>(Mathf.Lerp);
    private SmoothStartInterpolator<float> moveDownInterpolator = new SmoothStartInterpolator<float>(Mathf.Lerp);
    private Action doAfterAnimation, currentAnimation;
    private bool isAnimating;
    /// <summary>
    /// Absolute time before which Update does nothing.
    /// </summary>
    private float delay;

    #region Public methods

    public void EnableAnimation(Action doAfterAnimation)
    {
        this.isAnimating = true;
        this.doAfterAnimation = doAfterAnimation;

        var position = transform.position;
        position.y -= wallHeight;
        // The end value is the current height, read before the object is lowered on the next line.
        moveUpInterpolator.Reuse(position.y, transform.position.y);
        transform.position = position;

        currentAnimation = MoveUpAnimation;
        delay = Time.time + startDelay;
    }

    public void DisableAnimation(Action doAfterAnimation)
    {
        this.isAnimating = true;
        this.doAfterAnimation = doAfterAnimation;
        moveDownInterpolator.Reuse(transform.position.y, transform.position.y - wallHeight);

        currentAnimation = MoveDownAnimation;
    }

    #endregion

    #region Private methods

    private void Update()
    {
        if (!isAnimating || delay >= Time.time)
            return;

        currentAnimation();
    }

    private void MoveUpAnimation()
    {
        if (!moveUpInterpolator.IsInterpolated)
        {
            var position = transform.position;
            // A full move takes wallHeight / speed seconds, about 0.012 s with the defaults, so at
            // 60 fps a single frame's step already exceeds the whole range.
            position.y = moveUpInterpolator.Interpolate(Time.deltaTime / (wallHeight / speed));
            transform.position = position;
        }
        else if (doAfterAnimation != null)
        {
            // The callback is cleared before isAnimating drops. With a null callback, isAnimating
            // stays true and Update keeps calling this method without effect.
            doAfterAnimation.Invoke();
            doAfterAnimation = null;
            isAnimating = false;
        }
    }


    private void MoveDownAnimation()
    {
        if (!moveDownInterpolator.IsInterpolated)
        {
            var position = transform.position;
            position.y = moveDownInterpolator.Interpolate(Time.deltaTime / (wallHeight / speed));
            transform.position = position;
        }
        else if (doAfterAnimation != null)
        {
            doAfterAnimation.Invoke();
            doAfterAnimation = null;
            isAnimating = false;
        }
    }

    #endregion
}
