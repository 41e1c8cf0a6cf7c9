// Stand-in for Unity's 2D physics: colliders as axis-aligned boxes and circles, queries by position, size and
// layer mask, and OnTriggerEnter2D once when two colliders, one a trigger, begin to overlap.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    /// <summary>
    /// Layer names come from the fixed table below, so NameToLayer resolves only those names, while
    /// Unity reads the project's layer settings; LayerMask.GetMask and LayerToName are absent here.
    /// </summary>
    public struct LayerMask
    {
        private static readonly string[] names = { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI", "", "", "Player_Layer", "Monster_Layer", "Soldier_Layer", "Enemy_Layer" };

        /// <summary>
        /// The mask as assets hold it: { "m_Bits": 512 }.
        /// </summary>
        [SerializeField]
        private int m_Bits;

        public int value
        {
            get { return m_Bits; }
            set { m_Bits = value; }
        }

        public static implicit operator int(LayerMask mask)
        {
            return mask.value;
        }

        public static implicit operator LayerMask(int value)
        {
            return new LayerMask { value = value };
        }

        public static int NameToLayer(string layerName)
        {
            return string.IsNullOrEmpty(layerName) ? -1 : Array.IndexOf(names, layerName);
        }
    }

    public abstract class Collider2D : Behaviour
    {
        public bool isTrigger { get; set; }

        public Vector2 offset { get; set; }

        internal Vector2 Center
        {
            // The transform's rotation is ignored here, while Unity rotates the offset with the
            // transform.
            get { return (Vector2)transform.position + (Vector2)Vector3.Scale(transform.lossyScale, offset); }
        }

        /// <summary>
        /// The world half-extents of the shape's bounding box.
        /// </summary>
        internal abstract Vector2 Extents { get; }

        internal virtual bool IsCircle
        {
            get { return false; }
        }
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size { get; set; } = Vector2.one;

        internal override Vector2 Extents
        {
            get
            {
                Vector3 s = transform.lossyScale;
                // The box stays axis-aligned whatever the rotation, while Unity's box turns with
                // its transform.
                return new Vector2(Mathf.Abs(size.x * s.x), Mathf.Abs(size.y * s.y)) / 2f;
            }
        }
    }

    public class CircleCollider2D : Collider2D
    {
        public float radius { get; set; } = 0.5f;

        internal override Vector2 Extents
        {
            get
            {
                Vector3 s = transform.lossyScale;
                float r = radius * Mathf.Max(Mathf.Abs(s.x), Mathf.Abs(s.y));
                return new Vector2(r, r);
            }
        }

        internal override bool IsCircle
        {
            get { return true; }
        }
    }

    public class PolygonCollider2D : Collider2D
    {
        public Vector2[] points { get; set; } = new Vector2[0];

        internal override Vector2 Extents
        {
            get
            {
                Vector3 s = transform.lossyScale;
                // The polygon is treated as a box centred on the collider, reaching its farthest
                // point on each axis in both directions, while Unity tests the polygon's exact
                // outline.
                float x = points.Length == 0 ? 0 : points.Max(p => Mathf.Abs(p.x * s.x));
                float y = points.Length == 0 ? 0 : points.Max(p => Mathf.Abs(p.y * s.y));
                return new Vector2(x, y);
            }
        }
    }

    public class Rigidbody2D : Component
    {
        /// <summary>
        /// Only gravityScale is held here; nothing in this stub moves bodies, unlike Unity's
        /// physics simulation.
        /// </summary>
        public float gravityScale { get; set; } = 1f;
    }

    public struct RaycastHit2D
    {
        public Collider2D collider { get; internal set; }

        public Vector2 point { get; internal set; }

        public float distance { get; internal set; }

        public static implicit operator bool(RaycastHit2D hit)
        {
            return hit.collider != null;
        }
    }

    public static class Physics
    {
        /// <summary>
        /// No 3D collider exists in the game, so a ray never hits one.
        /// </summary>
        public static bool Raycast(Ray ray, out RaycastHit hitInfo)
        {
            hitInfo = default;
            return false;
        }
    }

    public static class Physics2D
    {
        private const int DefaultRaycastLayers = ~(1 << 2);
        private static HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();

        private static readonly List<Collider2D> all = new List<Collider2D>();

        static Physics2D()
        {
            StandIn.Engine.Resetting += () =>
            {
                all.Clear();
                touching.Clear();
            };
        }

        internal static void Register(Collider2D collider)
        {
            all.Add(collider);
        }

        internal static void Unregister(Collider2D collider)
        {
            all.Remove(collider);
        }

        private static List<Collider2D> Colliders(int layerMask)
        {
            var found = new List<Collider2D>();
            foreach (Collider2D c in all)
            {
                GameObject go = c.gameObject;
                if (c.enabled && !go.isAsset && (layerMask & (1 << go.layer)) != 0 && go.activeInHierarchy)
                {
                    found.Add(c);
                }
            }
            return found;
        }

        private static bool Overlaps(Collider2D c, Vector2 center, Vector2 extents, bool circle)
        {
            Vector2 d = c.Center - center;
            Vector2 e = c.Extents;
            if (circle && c.IsCircle)
            {
                return d.magnitude <= e.x + extents.x;
            }
            if (circle || c.IsCircle)
            {
                Vector2 boxCenter = circle ? c.Center : center;
                Vector2 boxExtents = circle ? e : extents;
                Vector2 circleCenter = circle ? center : c.Center;
                float r = circle ? extents.x : e.x;
                Vector2 nearest = new Vector2(Mathf.Clamp(circleCenter.x, boxCenter.x - boxExtents.x, boxCenter.x + boxExtents.x),
                    Mathf.Clamp(circleCenter.y, boxCenter.y - boxExtents.y, boxCenter.y + boxExtents.y));
                return (nearest - circleCenter).magnitude <= r;
            }
            return Mathf.Abs(d.x) <= e.x + extents.x && Mathf.Abs(d.y) <= e.y + extents.y;
        }

        public static Collider2D[] OverlapCircleAll(Vector2 point, float radius, int layerMask = DefaultRaycastLayers)
        {
            return Colliders(layerMask).Where(c => Overlaps(c, point, new Vector2(radius, radius), true)).ToArray();
        }

        public static Collider2D OverlapCircle(Vector2 point, float radius, int layerMask = DefaultRaycastLayers)
        {
            return OverlapCircleAll(point, radius, layerMask).FirstOrDefault();
        }

        public static Collider2D[] OverlapBoxAll(Vector2 point, Vector2 size, float angle, int layerMask = DefaultRaycastLayers)
        {
            // The angle argument is ignored here, while Unity rotates the query box by it.
            return Colliders(layerMask).Where(c => Overlaps(c, point, size / 2f, false)).ToArray();
        }

        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers)
        {
            return RaycastAll(origin, direction, distance, layerMask).FirstOrDefault();
        }

        public static RaycastHit2D[] RaycastAll(Vector2 origin, Vector2 direction, float distance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers)
        {
            return Cast(origin, Vector2.zero, direction, distance, layerMask);
        }

        public static RaycastHit2D[] BoxCastAll(Vector2 origin, Vector2 size, float angle, Vector2 direction, float distance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers)
        {
            return Cast(origin, size / 2f, direction, distance, layerMask);
        }

        /// <summary>
        /// Sweeps a box (a point when its extents are zero) along a direction; a zero direction tests the start
        /// alone. Hits come nearest first.
        /// </summary>
        private static RaycastHit2D[] Cast(Vector2 origin, Vector2 extents, Vector2 direction, float distance, int layerMask)
        {
            var hits = new List<RaycastHit2D>();
            Vector2 dir = direction.normalized;
            foreach (Collider2D c in Colliders(layerMask))
            {
                // Every collider, circles and polygons included, is swept as its axis-aligned box
                // grown by the cast extents, so a ray can hit near a circle's box corner where
                // Unity, testing the exact shape, would miss.
                Vector2 e = c.Extents + extents;
                Vector2 min = c.Center - e;
                Vector2 max = c.Center + e;
                float enter = 0f;
                float exit = dir == Vector2.zero ? 0f : distance;
                bool hit = true;
                for (int axis = 0; axis < 2 && hit; axis++)
                {
                    float o = axis == 0 ? origin.x : origin.y;
                    float d = axis == 0 ? dir.x : dir.y;
                    float lo = axis == 0 ? min.x : min.y;
                    float hi = axis == 0 ? max.x : max.y;
                    if (Mathf.Abs(d) < 1e-6f)
                    {
                        hit = o >= lo && o <= hi;
                    }
                    else
                    {
                        float t1 = (lo - o) / d;
                        float t2 = (hi - o) / d;
                        enter = Mathf.Max(enter, Mathf.Min(t1, t2));
                        exit = Mathf.Min(exit, Mathf.Max(t1, t2));
                        hit = enter <= exit;
                    }
                }
                if (hit)
                {
                    hits.Add(new RaycastHit2D { collider = c, distance = enter, point = origin + dir * enter });
                }
            }
            return hits.OrderBy(h => h.distance).ToArray();
        }

        /// <summary>
        /// Sends OnTriggerEnter2D to both objects of each pair that began to overlap this step, one of them a trigger.
        /// </summary>
        internal static void Step()
        {
            Collider2D[] colliders = Colliders(~0).ToArray();
            int n = colliders.Length;
            var centers = new Vector2[n];
            var extents = new Vector2[n];
            for (int i = 0; i < n; i++)
            {
                centers[i] = colliders[i].Center;
                extents[i] = colliders[i].Extents;
            }
            int[] order = Enumerable.Range(0, n).OrderBy(i => centers[i].x - extents[i].x).ToArray();
            var now = new HashSet<(Collider2D, Collider2D)>();
            for (int a = 0; a < n; a++)
            {
                int i = order[a];
                float right = centers[i].x + extents[i].x;
                for (int b = a + 1; b < n && centers[order[b]].x - extents[order[b]].x <= right; b++)
                {
                    int j = order[b];
                    Collider2D x = colliders[i];
                    Collider2D y = colliders[j];
                    // Neither object needs a Rigidbody2D here, unlike Unity, where trigger
                    // messages need one on at least one of the two objects.
                    if ((x.isTrigger || y.isTrigger) && x.gameObject != y.gameObject && Overlaps(x, centers[j], extents[j], y.IsCircle))
                    {
                        now.Add(Pair(x, y));
                    }
                }
            }
            foreach ((Collider2D a, Collider2D b) in now)
            {
                if (!touching.Contains((a, b)))
                {
                    Enter(a, b);
                    Enter(b, a);
                }
            }
            // Pairs that stop overlapping are dropped without a message; Unity's OnTriggerStay2D,
            // OnTriggerExit2D and collision messages are never sent by this stub.
            touching = now;
        }

        /// <summary>
        /// The pair in a fixed order, so it is known again the next step whichever way it was found.
        /// </summary>
        private static (Collider2D, Collider2D) Pair(Collider2D a, Collider2D b)
        {
            return a.GetHashCode() <= b.GetHashCode() ? (a, b) : (b, a);
        }

        private static void Enter(Collider2D self, Collider2D other)
        {
            if (self && other && self.enabled && other.enabled && self.gameObject.activeInHierarchy && other.gameObject.activeInHierarchy)
            {
                foreach (MonoBehaviour b in self.gameObject.GetComponents<MonoBehaviour>())
                {
                    StandIn.Engine.Call(b, "OnTriggerEnter2D", other);
                }
            }
        }
    }
}
