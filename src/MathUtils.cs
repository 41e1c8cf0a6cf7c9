using UnityEngine;

/// <summary>
/// Angles and distances between two points.
/// </summary>
public static class MathUtils
{
    /// <summary>
    /// The angle in degrees of the line from a to b.
    /// </summary>
    public static float AngleRotate(Vector3 a, Vector3 b)
    {
        return Mathf.Atan2(b.y - a.y, b.x - a.x) * Mathf.Rad2Deg;
    }

    public static float AngleInDeg(Vector3 a, Vector3 b)
    {
        return AngleRotate(a, b);
    }

    public static float GetDistanceX(Vector3 a, Vector3 b)
    {
        return Mathf.Abs(a.x - b.x);
    }
}
