/*
 * Quaternion helpers for scaling to unit length and for a random rotation about the Y axis.
 */
using UnityEngine;

public static class QuaternionExtensions
{
    /// <summary>
    /// Нормализует кватернион
    /// </summary>
    public static Quaternion Normalize(this Quaternion q)
    {
        Quaternion result;
        float sqrMagnitude = 0.0f;
        sqrMagnitude += q.x * q.x;
        sqrMagnitude += q.y * q.y;
        sqrMagnitude += q.z * q.z;
        sqrMagnitude += q.w * q.w;
        // Each component is multiplied by the inverse length, e.g. (0,0,0,2) becomes (0,0,0,1).
        float d = 1.0f / Mathf.Sqrt(sqrMagnitude);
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
        // The float Random.Range includes both ends, so 0 and 360 can both occur, and they give
        // the same rotation.
        return Quaternion.Euler(0f, Random.Range(0f, 360f), 0f);
    }
}
