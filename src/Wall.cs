/*
 * Abstract ring segment whose arc length is segments out of 32 times the circumference of its
 * parent WallsLine. The value is computed on first read, with NaN marking it unset. For example, 8
 * segments on a 0.3 radius ring give 8/32 × 1.885 ≈ 0.471. The direct parent must carry a
 * WallsLine.
 */
using UnityEngine;

/// <summary>
/// Script of the obstacle.
/// </summary>
public abstract class Wall : MonoBehaviour
{
    [Header("References")]
    [SerializeField] private ParticleSystem destroyParticles;

    [Header("Settings")]
    [SerializeField] private int segments;
    public const int circleSegments = 32;
    public const float halfWallThickness = 0.017216f;
    private float circumference = float.NaN;

    public abstract Mesh Mesh { get; }

    public abstract Color Color { set; }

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
