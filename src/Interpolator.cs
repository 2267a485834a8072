/*
 * Tweens a value. An Interpolator holds a start, an end and a progress percent. Each Interpolate
 * call advances the percent by the step, clamps it to 0..1, passes it through Ease, and hands the
 * result to the supplied blend function, such as Mathf.Lerp. The two subclasses only replace Ease:
 * t² for an ease-in and 1-(1-t)² for an ease-out.
 */
using System;
using UnityEngine;

/// <summary>
/// Интерполяция от from к to; процент растёт на delta при каждом Interpolate
/// </summary>
public class Interpolator<T>
{
    /// <summary>
    /// Starts at 1, so an interpolator built without endpoints reports IsInterpolated until Reuse
    /// sets the percent back to 0.
    /// </summary>
    protected float percent = 1;

    private T from;
    private T to;
    private Func<T, T, float, T> interpolate;

    public Interpolator(Func<T, T, float, T> interpolate)
    {
        this.interpolate = interpolate;
    }

    public Interpolator(T from, T to, Func<T, T, float, T> interpolate) : this(interpolate)
    {
        Reuse(from, to);
    }

    public float Percent { get { return percent; } }

    public bool IsInterpolated { get { return percent >= 1; } }

    public void Reuse(T from, T to)
    {
        Reuse(from, to, 0);
    }

    public void Reuse(T from, T to, float percent)
    {
        this.from = from;
        this.to = to;
        this.percent = percent;
    }

    public void Reset()
    {
        percent = 0;
    }

    /// <summary>
    /// Продвигает процент на delta и возвращает новое значение
    /// </summary>
    public T Interpolate(float delta)
    {
        percent = Mathf.Clamp01(percent + delta);
        return interpolate(from, to, Ease(percent));
    }

    protected virtual float Ease(float t)
    {
        return t;
    }
}

/// <summary>
/// Плавный старт
/// </summary>
public class SmoothStartInterpolator<T> : Interpolator<T>
{
    public SmoothStartInterpolator(Func<T, T, float, T> interpolate) : base(interpolate)
    {
    }

    protected override float Ease(float t)
    {
        // Example: t = 0.5 gives 0.25, so only a quarter of the distance is covered in the first
        // half.
        return t * t;
    }
}

/// <summary>
/// Плавное завершение
/// </summary>
public class SmoothFinishInterpolator<T> : Interpolator<T>
{
    public SmoothFinishInterpolator(Func<T, T, float, T> interpolate) : base(interpolate)
    {
    }

    protected override float Ease(float t)
    {
        // Example: t = 0.5 gives 1 - 0.25 = 0.75, so three quarters of the distance is covered in
        // the first half.
        return 1 - (1 - t) * (1 - t);
    }
}
