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
    [SerializeField] private float delay = 0.3f;
    [SerializeField] private float appearenceTime = 0.5f;
    [SerializeField] private float rotationTime = 0.5f;
    [SerializeField] private float moveDownTime = 0.15f;

    /// <summary>
    /// Вызывается с числом деталей, когда башня построена
    /// </summary>
    public event Action<int> EventOnTowerCountChanged;
    public event Action EventOnTowerBuildAnimationEnded;

    private TowerAnimationState state;
    private bool isBuilding;
    private float delayEndTime;
    private float originY;
    private Quaternion originRotation;
    private SmoothFinishInterpolator<float> heightInterpolator = new SmoothFinishInterpolator<float>(Mathf.Lerp);
    private SmoothFinishInterpolator<float> rotationInterpolator = new SmoothFinishInterpolator<float>(Mathf.Lerp);

    /// <summary>
    /// Ставит детали друг на друга и поднимает башню из-под земли
    /// </summary>
    public void StartAnimation()
    {
        originY = transform.position.y;
        originRotation = transform.rotation;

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

        heightInterpolator.Reuse(originY - tower.Height, originY);
        SetHeight(originY - tower.Height);

        state = TowerAnimationState.DELAY;
        delayEndTime = Time.time + delay;
        isBuilding = true;
    }

    /// <summary>
    /// Опускает башню на указанную высоту
    /// </summary>
    public void MoveDown(float height)
    {
        float y = transform.position.y;
        heightInterpolator.Reuse(y, y - height);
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
                    return;
                case TowerAnimationState.APPEARENCE:
                    if (heightInterpolator.IsInterpolated)
                    {
                        state = TowerAnimationState.ROTATION;
                        rotationInterpolator.Reuse(0, 360);
                    }
                    break;
                case TowerAnimationState.ROTATION:
                    transform.rotation = Quaternion.Euler(0, rotationInterpolator.Interpolate(Time.deltaTime / rotationTime), 0) * originRotation;
                    if (rotationInterpolator.IsInterpolated)
                    {
                        transform.rotation = originRotation;
                        isBuilding = false;
                        EventOnTowerCountChanged?.Invoke(tower.Count);
                        EventOnTowerBuildAnimationEnded?.Invoke();
                    }
                    break;
            }
        }

        if (!heightInterpolator.IsInterpolated)
        {
            float time = state == TowerAnimationState.APPEARENCE && isBuilding ? appearenceTime : moveDownTime;
            SetHeight(heightInterpolator.Interpolate(Time.deltaTime / time));
        }
    }

    private void SetHeight(float y)
    {
        var position = transform.position;
        position.y = y;
        transform.position = position;
    }
}
