/*
 * One ring of wall segments around the obstacle center. Placement takes two steps: CanPutWall
 * reserves a random inactive wall that fits the remaining room, and PutNextWall activates and
 * colors it and adds its arc length to occupancy. Occupancy and MaxOccupancy are arc lengths, and
 * NormalizedOccupancy divides by the ring circumference. CheckCollisions tests a bullet against
 * active walls in the XZ plane, DestroyWall removes one with particles, and OnReset hides the
 * walls and deactivates the movement.
 */
using System;
using UnityEngine;

public class WallsLine : MonoBehaviour
{
    [Header("References")]
    [SerializeField] private Wall[] walls;

    [Header("Particles")]
    [SerializeField] private ParticleSystem destroyParticles;
    [SerializeField] private ParticleSystemRenderer destroyParticlesRenderer;
    [SerializeField] private Transform destroyParticlesT;

    [SerializeField] private GameObject background;

    [Header("Settings")]
    [SerializeField] private float radius = 0.3f;

    private float circumference = float.NaN;
    private float maxOccupancy = 0.5f;
    private float occupancy;
    /// <summary>
    /// -1 means no wall is reserved.
    /// </summary>
    private int nextWall = -1;
    private bool active;

    public void PutNextWall(Color32 color)
    {
        if (nextWall != -1)
        {
            walls[nextWall].gameObject.SetActive(true);
            walls[nextWall].Color = color;
            occupancy += walls[nextWall].Circumference;

            nextWall = -1;
        }
    }

    private int SelectNextWall(float maxOccupancy)
    {
        // MaxOccupancy is this row's arc-length cap, while the parameter is the remaining share of
        // the overall cap.
        float maxCircumference = MaxOccupancy - occupancy;

        if (maxCircumference > 0)
        {
            // Example: radius 0.3 gives 1.885, so a 0.5 cap gives 0.942. With 0.471 used, 0.471
            // remains, and an overall share of 0.2 gives 0.377, the smaller limit.
            float maxByOverall = maxOccupancy * circumference;
            if (maxCircumference > maxByOverall)
                maxCircumference = maxByOverall;

            return walls.GetRandomByParameter(w =>
                w.Circumference <= maxCircumference && !w.gameObject.activeInHierarchy);
        }

        return -1;
    }

    public void OnReset()
    {
        foreach (var wall in walls)
        {
            // Checks activeSelf so walls are hidden even when the row object itself is inactive.
            if (wall.gameObject.activeSelf)
            {
                wall.gameObject.SetActive(false);
            }
        }

        occupancy = 0;

        if (Movement != null)
            Movement.OnDeactivate();
    }

    public void Upd()
    {
        if (Movement != null)
            Movement.Move(transform);
    }

    public void DestroyWall(Wall wall)
    {
        destroyParticlesT.localPosition = wall.transform.localPosition;
        destroyParticlesT.localRotation = wall.transform.localRotation;
        destroyParticlesRenderer.mesh = wall.Mesh;
        // Frees this wall's arc so later placements can use the room.
        occupancy -= wall.Circumference;

        wall.gameObject.SetActive(false);

        destroyParticles.Play();
    }

    public void Paint(Color32 color)
    {
        foreach (var wall in walls)
            wall.Color = color;
    }

    #region Public methods

    /// <summary>
    /// Check collision between Wall and Bullet. Note that bullet must have scale equal to uniform scale.
    /// </summary>
    /// <param name="bullet">Bullet instance, that have uniform scale equal to 1.</param>
    /// <returns>A wall that collides with the bullet.</returns>
    public Wall CheckCollisions(Bullet bullet)
    {
        Transform t = bullet.transform;

        foreach (Wall wall in walls)
        {
            if (!wall.gameObject.activeInHierarchy)
                continue;

            // Height is ignored; positions are taken relative to the ring center in XZ.
            Vector2 center = new Vector2(transform.position.x, transform.position.z);
            Vector2 pos = new Vector2(t.position.x, t.position.z) - center;
            Vector2 wallPos = new Vector2(wall.transform.position.x, wall.transform.position.z) - center;
            float posMag = pos.magnitude;
            float halfSize = t.localScale.x / 2;
            // The bullet's radial extent, distance ± half its x scale, must overlap the band of
            // radius ± half wall thickness.
            if (posMag - halfSize < radius + Wall.halfWallThickness && posMag +
                halfSize > radius - Wall.halfWallThickness)
            {
                var angle = Math.CircleArc(wallPos, pos, radius);

                // The result is compared with half the wall's arc length, widened by the bullet's
                // half size.
                if (angle - halfSize < wall.Circumference / 2)
                    return wall;
            }
        }

        return null;
    }

    #endregion


    public bool CanPutWall(float maxOccupancy)
    {
        // A reservation persists until PutNextWall consumes it.
        if (nextWall != -1)
            return true;

        nextWall = SelectNextWall(maxOccupancy);

        return nextWall != -1;
    }

    public bool Active
    {
        get { return active; }
        set
        {
            // Toggles the row and its separate background together.
            gameObject.SetActive(value);
            background.SetActive(value);
            active = value;
        }
    }

    public Movement Movement { get; set; }

    public float Radius
    {
        get { return radius; }
    }

    public float Circumference
    {
        get
        {
            if (float.IsNaN(circumference))
                circumference = 2 * Mathf.PI * radius;

            return circumference;
        }
    }

    public float NormalizedOccupancy
    {
        // Reads the cached field, so Circumference must have been read first; Obstacles.Start does
        // this through the MaxOccupancy setter.
        get { return occupancy / circumference; }
    }

    public float MaxOccupancy
    {
        get { return maxOccupancy; }
        // Takes a fraction but stores an arc length, so assigning 0.5 on a 0.3 radius ring reads
        // back about 0.942.
        set { maxOccupancy = Circumference * value; }
    }

    public Wall[] Walls
    {
        get { return walls; }
    }
}
