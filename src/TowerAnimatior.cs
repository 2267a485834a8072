/*
 * Animates a tower in a timed sequence driven by Update. StartAnimation stacks the active
 * elements, sinks the tower by its height and starts a short delay. After the delay the tower
 * rises, spins once, and raises EventOnTowerCountChanged and EventOnTowerBuildAnimationEnded.
 * MoveDown separately starts an ease-out sink that Update keeps advancing. Every frame SetDepth
 * places the tower at originY minus both depths, so the rise and the sink add together.
 */
using System;
using UnityEngine;

/// <summary>
/// Анимации башни: появление из-под земли, поворот и опускание после срезанных деталей
/// </summary>
public class TowerAnimatior : MonoBehaviour
{
    [Header("References")]
    [SerializeField] private Tower tower;

    [Header("Settings")]
    [SerializeField] private float delay = 0.2f;
    [SerializeField] private float appearenceTime = 0.4f;
    [SerializeField] private float rotationTime = 0.4f;
    [SerializeField] private float moveDownTime = 0.15f;

    /// <summary>
    /// Вызывается с числом деталей, когда башня построена
    /// </summary>
    public event Action<int> EventOnTowerCountChanged;
    public event Action EventOnTowerBuildAnimationEnded;

    /// <summary>
    /// Current phase of the build sequence; it is read only while isBuilding is true.
    /// </summary>
    private TowerAnimationState state;
    private bool isBuilding;
    private float delayEndTime;
    private float originY;
    private Quaternion originRotation;
    /// <summary>
    /// Башня стоит ниже места постройки на глубину появления и на высоту срезанных деталей
    /// </summary>
    private float appearenceDepth;
    private float moveDownDepth;
    private SmoothFinishInterpolator<float> appearenceInterpolator = new SmoothFinishInterpolator<float>(Mathf.Lerp);
    private SmoothFinishInterpolator<float> rotationInterpolator = new SmoothFinishInterpolator<float>(Mathf.Lerp);
    private SmoothFinishInterpolator<float> moveDownInterpolator = new SmoothFinishInterpolator<float>(Mathf.Lerp);

    /// <summary>
    /// Ставит детали друг на друга и поднимает башню из-под земли
    /// </summary>
    public void StartAnimation()
    {
        // originY and originRotation are captured here, so the tower must already stand at its
        // final place when StartAnimation is called.
        originY = transform.position.y;
        originRotation = transform.rotation;

        // Spacing between stacked elements: a Height of 4 over 8 elements gives 0.5, so the third
        // active element is moved up by 1.0 from its current local position.
        float height = tower.Height / tower.Count;
        int index = 0;
        foreach (Transform child in transform)
        {
            var element = child.GetComponent<TowerElement>();
            if (element != null && element.Active)
            {
                child.localPosition += new Vector3(0, height * index++, 0);
            }
        }

        appearenceDepth = tower.Height;
        moveDownDepth = 0;
        // The rise eases from a depth of the full height up to 0.
        appearenceInterpolator.Reuse(appearenceDepth, 0);
        // Percent 1 marks the sink as finished, so Update leaves moveDownDepth at 0 until MoveDown
        // is called.
        moveDownInterpolator.Reuse(0, 0, 1);
        SetDepth();

        state = TowerAnimationState.DELAY;
        delayEndTime = Time.time + delay;
        isBuilding = true;
    }

    /// <summary>
    /// Опускает башню на указанную высоту (от её нынешнего положения)
    /// </summary>
    public void MoveDown(float height)
    {
        // The target adds the remaining appearance depth and the given height to the current sink,
        // and Reuse restarts progress at 0. After the rise, with both depths at 0, MoveDown(0.5)
        // eases the sink from 0 to 0.5.
        moveDownInterpolator.Reuse(moveDownDepth, moveDownDepth + appearenceDepth + height);
    }

    private void Update()
    {
        if (isBuilding)
        {
            switch (state)
            {
                case TowerAnimationState.DELAY:
                    if (Time.time >= delayEndTime)
                        state = TowerAnimationState.APPEARENCE;
                    break;
                case TowerAnimationState.APPEARENCE:
                    // Progress advances by deltaTime / appearenceTime each frame: at 0.4 s and 60
                    // fps that is about 0.042 per frame, roughly 24 frames in all.
                    appearenceDepth = appearenceInterpolator.Interpolate(Time.deltaTime / appearenceTime);
                    if (appearenceInterpolator.IsInterpolated)
                    {
                        state = TowerAnimationState.ROTATION;
                        rotationInterpolator.Reuse(0, 360);
                    }
                    break;
                case TowerAnimationState.ROTATION:
                    transform.rotation = Quaternion.Euler(0, rotationInterpolator.Interpolate(Time.deltaTime / rotationTime), 0) * originRotation;
                    if (rotationInterpolator.IsInterpolated)
                    {
                        // Sets the exact starting rotation instead of keeping the result of the
                        // eased 360° turn.
                        transform.rotation = originRotation;
                        isBuilding = false;
                        EventOnTowerCountChanged?.Invoke(tower.Count);
                        EventOnTowerBuildAnimationEnded?.Invoke();
                    }
                    break;
            }
        }

        // Runs whether or not the build sequence is active, so a sink keeps going during and after
        // the rise.
        if (!moveDownInterpolator.IsInterpolated)
            moveDownDepth = moveDownInterpolator.Interpolate(Time.deltaTime / moveDownTime);

        // Called every frame, so position.y is rebuilt from originY each frame and any other
        // change to the tower's height is overwritten.
        SetDepth();
    }

    private void SetDepth()
    {
        var position = transform.position;
        position.y = originY - appearenceDepth - moveDownDepth;
        transform.position = position;
    }
}
