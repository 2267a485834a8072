using UnityEngine;

/// <summary>
/// Script of the obstacle.
/// </summary>
public class Wall : PaintableVertexColor
{
    [Header("References")]
    [SerializeField] private ParticleSystem destroyParticles;

    [Header("Settings")]
    [SerializeField] private int segments;
    public const int circleSegments = 32;
    public const float halfWallThickness = 0.017216f;
    private float circumference = float.NaN;

    public float Circumference
    {
        get
        {
            if (float.IsNaN(circumference))
                circumference =
                    (float) segments / circleSegments *
                    transform.parent.GetComponent<WallsLine>().Circumference;
            return circumference;
        }
    }
}
