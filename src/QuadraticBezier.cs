using UnityEngine;

/// <summary>
/// Квадратичная кривая Бёзье по трём точкам
/// </summary>
public class QuadraticBezier
{
    /// <summary>
    /// На сколько отрезков делится кривая при расчёте её длины
    /// </summary>
    public const int lengthSegments = 16;

    private Vector3 p0;
    private Vector3 p1;
    private Vector3 p2;

    /// <summary>
    /// Длина кривой
    /// </summary>
    public float Magnitude { get; private set; }

    public void Reuse(Vector3 p0, Vector3 p1, Vector3 p2)
    {
        this.p0 = p0;
        this.p1 = p1;
        this.p2 = p2;

        Magnitude = 0;
        Vector3 previous = p0;
        for (int i = 1; i <= lengthSegments; i++)
        {
            Get((float)i / lengthSegments, out Vector3 position, out Vector3 forward);
            Magnitude += (position - previous).magnitude;
            previous = position;
        }
    }

    /// <summary>
    /// Точка кривой и направление касательной в ней
    /// </summary>
    public void Get(float t, out Vector3 position, out Vector3 forward)
    {
        float u = 1 - t;
        position = p0 * (u * u) + p1 * (2 * u * t) + p2 * (t * t);
        forward = ((p1 - p0) * u + (p2 - p1) * t).normalized;
    }
}
