using System;
using UnityEngine;

public abstract class Bullet : MonoBehaviour, IPoolable
{
    public abstract event Action<Bullet> EventOnBulletDestroyed;

    /// <summary>
    /// Вызывается также как и IPoolable.OnGet
    /// Используется для пула
    /// </summary>
    public void OnGet()
    {
        gameObject.SetActive(true);
    }

    /// <summary>
    /// Вызывается также как и IPoolable.OnPut
    /// Используется для пула
    /// </summary>
    public void OnPut()
    {
        gameObject.SetActive(false);
    }

    /// <summary>
    /// Скорость пули
    /// </summary>
    protected float speed;
    /// <summary>
    /// Логика обновления пули
    /// </summary>
    public void Upd()
    {
        transform.position += direction * (speed * Time.deltaTime);
    }

    /// <summary>
    /// Обрабатывает колизию с башней
    /// </summary>
    /// <param name="t">Башня</param>
    /// <returns>На сколько очков попали по башне</returns>
    public abstract int HandleTowerCollision(Tower t);

    /// <summary>
    /// Обрабатывает колизию со стеной
    /// </summary>
    /// <param name="line">Линия стен, из которой была выбрана стена</param>
    /// <param name="wall">Стена, которая попала в колизию</param>
    /// <returns>True - если пуля должна быть уничтожена, иначе - False</returns>
    public abstract bool HandleWallCollision(WallsLine line, Wall wall);

    /// <summary>
    /// Направление пули
    /// </summary>
    protected Vector3 direction;
    public virtual void Shot(Vector3 position, Vector3 direction, float speed)
    {
        transform.position = position;
        transform.forward = direction;
        this.direction = direction;
        this.speed = speed;
    }
}
