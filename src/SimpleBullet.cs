using System;

/// <summary>
/// Обычная пуля
/// </summary>
public class SimpleBullet : Bullet
{
    /// <summary>
    /// Сколько элементов уничтожает пуля при попадании по башне за раз
    /// </summary>
    public const int destroyTowerElementsByHit = 1;

    public override event Action<Bullet> EventOnBulletDestroyed;

    public override int HandleTowerCollision(Tower t)
    {
        t.OnBulletHit(destroyTowerElementsByHit);

        return destroyTowerElementsByHit;
    }

    public override bool HandleWallCollision(WallsLine line, Wall wall)
    {
        SimpleBulletAnimationManager.Instance.PlayDestroy(this, OnBulletDestroyed);
        return true;
    }

    private void OnBulletDestroyed()
    {
        EventOnBulletDestroyed?.Invoke(this);
    }
}
