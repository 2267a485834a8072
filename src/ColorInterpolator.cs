/*
 * Color interpolator that can start a fade or reverse a running one.
 */
using UnityEngine;

public class ColorInterpolator : Interpolator<Color>
{
    public ColorInterpolator(System.Func<Color, Color, float, Color> interpolate) : base(interpolate)
    {
    }

    public ColorInterpolator(Color from, Color to, System.Func<Color, Color, float, Color> interpolate) : base(from, to, interpolate)
    {
    }

    public void FadeIn(Color from, Color to)
    {
        // A running fade is replaced by one starting at 1 - percent, e.g. interrupted at 0.3 it
        // starts at 0.7.
        if (IsInterpolated)
        {
            Reuse(from, to);
        }
        else
        {
            Reuse(from, to, 1 - percent);
        }
    }

    public void FadeOut(Color from, Color to)
    {
        if (IsInterpolated)
        {
            // FadeOut swaps the endpoints and runs from to back to from.
            Reuse(to, from);
        }
        else
        {
            Reuse(to, from, 1 - percent);
        }
    }
}
