using System;
using UnityEngine;

/// <summary>
/// Вращение линии стен: с постоянной скоростью или с разворотом через заданный промежуток
/// </summary>
[Serializable]
public class Movement
{
    /// <summary>
    /// Градусов в секунду
    /// </summary>
    [SerializeField] private float speed = 60;
    /// <summary>
    /// Через сколько секунд меняется направление; 0 - никогда
    /// </summary>
    [SerializeField] private float reverseTime = 0;
    /// <summary>
    /// Сколько очков сложности стоит движение
    /// </summary>
    [SerializeField] private int cost = 0;

    private float direction = 1;
    private float time;

    public int Cost { get { return cost; } }

    /// <summary>
    /// Копия движения со своим направлением
    /// </summary>
    public Movement Copy(float direction)
    {
        var copy = (Movement)MemberwiseClone();
        copy.direction = direction;
        copy.time = 0;
        return copy;
    }

    public void Move(Transform row)
    {
        time += Time.deltaTime;
        if (reverseTime > 0 && time > reverseTime)
        {
            time -= reverseTime;
            direction = -direction;
        }

        row.localRotation = Quaternion.Euler(0, direction * speed * Time.deltaTime, 0) * row.localRotation;
    }

    public void OnDeactivate()
    {
        time = 0;
    }
}
