// Stand-in for PolyNav 2D's map (PolyNav2D): the walkable area as one outline polygon around the transform.
using PolyNav;
using UnityEngine;

/// <summary>
/// The walkable area: the polygon <see cref="points"/>, in world units relative to the transform's position.
/// With no points every point is walkable.
/// </summary>
public class PolyNav2D : MonoBehaviour
{
    /// <summary>
    /// The enabled map.
    /// </summary>
    public static PolyNav2D current { get; private set; }

    public Vector2[] points = new Vector2[0];

    private void OnEnable()
    {
        current = this;
    }

    private void OnDisable()
    {
        if (current == this)
        {
            current = null;
        }
    }

    public bool PointIsValid(Vector2 point)
    {
        return points.Length == 0 || Polygon.Contains(Outline(), point);
    }

    /// <summary>
    /// The point of the outline nearest to the given point (the point itself when there is no outline).
    /// </summary>
    internal Vector2 ClosestPoint(Vector2 point)
    {
        return points.Length == 0 ? point : Polygon.ClosestPoint(Outline(), point);
    }

    private Vector2[] Outline()
    {
        Vector2 origin = transform.position;
        Vector2[] outline = new Vector2[points.Length];
        for (int i = 0; i < points.Length; i++)
        {
            outline[i] = origin + points[i];
        }
        return outline;
    }
}
