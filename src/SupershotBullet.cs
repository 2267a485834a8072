/*
 * Bullet that passes through walls, destroying each wall it touches, and removes a configurable
 * number of tower elements per hit. Each shot clears its trail. The bullet reports its destruction
 * when it is deactivated.
 */
using System;
using UnityEngine;

/// <summary>
/// Суперпуля
/// </summary>
public class SupershotBullet : Bullet
{
    [Header("References")]

    [SerializeField]
    private TrailRenderer trail;

    [Header("Settigns")]

    [SerializeField]
    private int destroyTowerElementsByHit = 5;

    public override event Action<Bullet> EventOnBulletDestroyed;

    public override int HandleTowerCollision(Tower t)
    {
        t.OnBulletHit(destroyTowerElementsByHit);
        return destroyTowerElementsByHit;
    }

    public override bool HandleWallCollision(WallsLine line, Wall wall)
    {
        line.DestroyWall(wall);

        // Returning false keeps the bullet alive and lets the collision check continue to later
        // wall rows and the tower.
        return false;
    }

    public override void Shot(Vector3 position, Vector3 direction, float speed)
    {
        base.Shot(position, direction, speed);
        // Clearing after repositioning stops the trail from drawing a streak from the previous
        // flight to the new start.
        trail.Clear();
    }

    /// <summary>
    /// Суперпуля уничтожена, когда её выключают
    /// </summary>
    private void OnDisable()
    {
        // BulletsManager switches the bullet off after a tower hit, so the destroyed event is
        // raised here.
        EventOnBulletDestroyed?.Invoke(this);
    }
}
