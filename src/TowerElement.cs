/*
 * A pooled tower piece that exposes its active flag, its shared mesh, its top point and a stored
 * colour; when hit, it plays its particle burst tinted with that colour.
 */
using UnityEngine;

/// <summary>
/// Деталь башни
/// </summary>
public class TowerElement : PoolableMonoBehaviour
{
    [Header("References")]
    [SerializeField] private MeshFilter meshFilter;
    [SerializeField] private ParticleSystem hitParticles;

    [Header("Settings")]
    [SerializeField] private float snowParticlesMaxRadius = 0.1f;

    /// <summary>
    /// Only stored here and used to tint the hit particles; setting Color does not repaint the
    /// mesh.
    /// </summary>
    private Color32 color;

    public bool Active
    {
        get { return gameObject.activeSelf; }
        set { gameObject.SetActive(value); }
    }

    public Color32 Color
    {
        get { return color; }
        set { color = value; }
    }

    public Mesh Mesh
    {
        get { return meshFilter.sharedMesh; }
        // sharedMesh refers to the mesh asset itself, so edits made to that mesh show on every
        // filter that shares it.
        set { meshFilter.sharedMesh = value; }
    }

    /// <summary>
    /// Верхняя точка детали
    /// </summary>
    public Vector3 SurfacePosition
    {
        get { return transform.GetSurfacePosition(); }
    }

    public float SnowParticlesMaxRadius
    {
        get { return snowParticlesMaxRadius; }
    }

    /// <summary>
    /// Деталь срезана пулей
    /// </summary>
    public void OnHit()
    {
        ParticleSystem.MainModule main = hitParticles.main;
        main.startColor = new ParticleSystem.MinMaxGradient(color);
        hitParticles.Play();
    }
}
