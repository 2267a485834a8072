using UnityEngine;

public static class QuaternionExtensions
{
    /// <summary>
    /// Нормализует кватернион
    /// </summary>
    public static Quaternion Normalize(this Quaternion q)
    {
        Quaternion result;
        float num = 0.0f;
        num += q.x * q.x;
        num += q.y * q.y;
        num += q.z * q.z;
        num += q.w * q.w;
        float d = 1.0f / Mathf.Sqrt(num);
        result.x = q.x * d;
        result.y = q.y * d;
        result.z = q.z * d;
        result.w = q.w * d;
        return result;
    }

    /// <summary>
    /// Случайный поворот вокруг оси Y
    /// </summary>
    public static Quaternion RandomYRotation()
    {
        return Quaternion.Euler(0f, Random.Range(0f, 360f), 0f);
    }
}
