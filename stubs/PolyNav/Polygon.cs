// Stand-in for PolyNav 2D's geometry (namespace PolyNav): inside test and nearest outline point of one polygon.
using UnityEngine;

namespace PolyNav
{
    internal static class Polygon
    {
        /// <summary>
        /// Tells whether the point lies inside the closed outline (even-odd rule).
        /// </summary>
        internal static bool Contains(Vector2[] outline, Vector2 point)
        {
            bool inside = false;
            for (int i = 0, j = outline.Length - 1; i < outline.Length; j = i++)
            {
                Vector2 a = outline[i];
                Vector2 b = outline[j];
                if ((a.y > point.y) != (b.y > point.y) && point.x < (b.x - a.x) * (point.y - a.y) / (b.y - a.y) + a.x)
                {
                    inside = !inside;
                }
            }
            return inside;
        }

        /// <summary>
        /// The point of the closed outline's edges nearest to the given point.
        /// </summary>
        internal static Vector2 ClosestPoint(Vector2[] outline, Vector2 point)
        {
            Vector2 best = outline[0];
            float bestDistance = float.MaxValue;
            for (int i = 0, j = outline.Length - 1; i < outline.Length; j = i++)
            {
                Vector2 a = outline[j];
                Vector2 edge = outline[i] - a;
                float t = edge.sqrMagnitude == 0f ? 0f : Mathf.Clamp01(Vector2.Dot(point - a, edge) / edge.sqrMagnitude);
                Vector2 candidate = a + edge * t;
                float distance = (point - candidate).sqrMagnitude;
                if (distance < bestDistance)
                {
                    bestDistance = distance;
                    best = candidate;
                }
            }
            return best;
        }
    }
}
