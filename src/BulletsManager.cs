using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Отвечает за монипуляции с пулями
/// </summary>
public class BulletsManager : Singleton<BulletsManager>
{
    /// <summary>
    /// Вызывется когда любая пуля столкнулась со стеной
    /// </summary>
    public event Action EventOnBulletHitWall;
    /// <summary>
    /// Вызывается когда любая пуля столкнулась с башней
    /// </summary>
    public event Action<int> EventOnBulletHitTower;
    /// <summary>
    /// Вызывается когда последняя активная пуля уничтожена
    /// </summary>
    public event Action EventOnLastBulletDestroyed;

    [Header("References")]

    /// <summary>
    /// Обычная пуля
    /// </summary>
    [SerializeField]
    private SimpleBullet simpleBulletPrefab;
    /// <summary>
    /// Суперпуля
    /// </summary>
    [SerializeField]
    private SupershotBullet supershot;

    [Header("Audio")]

    /// <summary>
    /// Звук выстрела из обычной пули
    /// </summary>
    [SerializeField]
    private AudioClip simpleBulletShotAudio;
    /// <summary>
    /// Звук выстрела из суперпули
    /// </summary>
    [SerializeField]
    private AudioClip superBulletShotAudio;
    /// <summary>
    /// Звук попадания пули в стену
    /// </summary>
    [SerializeField]
    private AudioClip bulletHitWallAudio;

    /// <summary>
    /// Пулл для обычных пуль
    /// </summary>
    private Pool<SimpleBullet> simpleBulletsPool;
    public const int poolStartCapacity = 10;

    [Header("Settings")]

    /// <summary>
    /// Скорость пули
    /// </summary>
    [SerializeField]
    private float bulletSpeed = 4;

    /// <summary>
    /// Список активных обычных пуль
    /// </summary>
    private List<SimpleBullet> activeSimpleBullets = new List<SimpleBullet>();

    /// <summary>
    /// Определяет возможно ли выстрелить в данный момент
    /// </summary>
    private bool CanShot
    {
        get
        {
            return Level.Instance.Tower.BulletsCapacity - activeSimpleBullets.Count > 0 && !supershot.gameObject.activeSelf;
        }
    }

    /// <summary>
    /// Инициализация полов для пуль
    /// </summary>
    private void Start()
    {
        simpleBulletsPool = new Pool<SimpleBullet>(simpleBulletPrefab, poolStartCapacity);
    }

    /// <summary>
    /// Стреляет обычной пулей из указанной позиции в указанном направлении
    /// </summary>
    /// <param name="startPosition">Позиция выстрела</param>
    /// <param name="direction">Направление выстрела</param>
    /// <returns>True - если выстрел произведён, иначе - false</returns>
    public bool ShootSimpleBullet(Vector3 startPosition, Vector3 direction)
    {
        if (CanShot)
        {
            SimpleBullet bullet = simpleBulletsPool.Get();
            activeSimpleBullets.Add(bullet);
            bullet.Shot(startPosition, direction, bulletSpeed);
            AudioManager.Instance.Play(simpleBulletShotAudio);
            return true;
        }
        else
        {
            return false;
        }
    }

    /// <summary>
    /// Стреляет суперпулей из указанной позиции в указанном направлении
    /// </summary>
    /// <param name="startPosition">Позиция выстрела</param>
    /// <param name="direction">Направление выстрела</param>
    /// <returns>True - если выстрел произведён, иначе - false</returns>
    public bool ShotSupershot(Vector3 startPosition, Vector3 direction)
    {
        if (CanShot)
        {
            supershot.gameObject.SetActive(true);
            supershot.Shot(startPosition, direction, bulletSpeed);
            AudioManager.Instance.Play(superBulletShotAudio);
            return true;
        }
        else
        {
            return false;
        }
    }

    /// <summary>
    ///  Логика обновления всех активных пуль и их столкновений
    /// </summary>
    private void Update()
    {
        //Проходим по всем активным обычным пулям
        foreach (SimpleBullet bullet in activeSimpleBullets)
        {
            bullet.Upd();
        }

        //Если суперпуля активна
        if (supershot.gameObject.activeSelf)
        {
            supershot.Upd();
        }

        //Проверяем столкновения всех пуль
        CheckBulletsCollisions(activeSimpleBullets, simpleBulletsPool);
        if (supershot.gameObject.activeSelf)
        {
            if (CheckBulletCollision(supershot, true))
            {
                supershot.gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Проверка столкновений всех активных пуль и их стен и башни
    /// </summary>
    /// <typeparam name="T">Тип пули</typeparam>
    /// <param name="activeBullets">Список активных пуль</param>
    /// <param name="pool">Пулл пуль</param>
    private void CheckBulletsCollisions<T>(List<T> activeBullets, Pool<T> pool) where T : Bullet
    {
        //Если есть колизии
        for (int i = 0; i < activeBullets.Count; i++)
        {
            T bullet = activeBullets[i];
            if (CheckBulletCollision(bullet, i == activeBullets.Count - 1))
            {
                pool.Put(bullet);
                activeBullets.RemoveAt(i--);
            }
            else
            {
                break;
            }
        }
    }

    /// <summary>
    /// Проверка колизий одной пули со стенами и башней
    /// </summary>
    /// <typeparam name="T">Тип пули</typeparam>
    /// <param name="bullet">Пуля</param>
    /// <param name="isLastBullet">Пуля является посделней</param>
    /// <returns>True - если были колизии, иначе - false</returns>
    private bool CheckBulletCollision<T>(T bullet, bool isLastBullet) where T : Bullet
    {
        if (CheckBulletCollsionWithWalls(bullet))
        {
            if (isLastBullet)
            {
                bullet.EventOnBulletDestroyed += OnLastBulletDestroyed;
            }
            return true;
        }
        else
        {
            //Если были колизии с башней
            if (Level.Instance.Tower.CheckCollisionWithBullet(bullet))
            {
                int points = bullet.HandleTowerCollision(Level.Instance.Tower);
                //Вызываем ивент, что пуля попала в башню
                EventOnBulletHitTower?.Invoke(points);
                return true;
            }
            else
            {
                return false;
            }
        }
    }

    /// <summary>
    /// Проверка колизий стен
    /// </summary>
    /// <param name="bullet">Пуля</param>
    /// <returns>True - если была колизия, иначе - false</returns>
    private bool CheckBulletCollsionWithWalls(Bullet b)
    {
        for (int i = 0; i < Obstacles.Instance.WallsRows.Length; i++)
        {
            Wall wall = Obstacles.Instance.WallsRows[i].CheckCollisions(b);
            if(wall != null)
            {
                if (b.HandleWallCollision(Obstacles.Instance.WallsRows[i], wall))
                {
                    AudioManager.Instance.Play(bulletHitWallAudio);
                    EventOnBulletHitWall?.Invoke();
                    return true;
                }
            }
        }
        return false;
    }

    /// <summary>
    /// Обрабатывает событие, когда пуля уничтожена
    /// </summary>
    /// <param name="b">Пуля</param>
    private void OnLastBulletDestroyed(Bullet b)
    {
        EventOnLastBulletDestroyed?.Invoke();
        b.EventOnBulletDestroyed -= OnLastBulletDestroyed;
    }
}
