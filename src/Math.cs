using UnityEngine;

public static class Math
{
    /// <summary>
    /// Длина дуги окружности радиуса r между двумя направлениями из её центра
    /// </summary>
    public static float CircleArc(Vector2 a, Vector2 b, float r)
    {
        float cos = Vector2.Dot(a.normalized, b.normalized);
        return Mathf.Acos(Mathf.Clamp(cos, -1f, 1f)) * r;
    }
}
