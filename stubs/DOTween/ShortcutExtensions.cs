// Stand-in for DOTween (DG.Tweening): the Transform shortcuts (ShortcutExtensions) and the UI ones (ShortcutExtensions46).
using System;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public static class ShortcutExtensions
    {
        public static Tweener DOMove(this Transform target, Vector3 endValue, float duration, bool snapping = false)
        {
            return Vector(target, () => target.position, v => target.position = v, endValue, duration, snapping);
        }

        public static Tweener DOMoveX(this Transform target, float endValue, float duration, bool snapping = false)
        {
            return Float(target, () => target.position.x, v => target.position = new Vector3(v, target.position.y, target.position.z), endValue, duration, snapping);
        }

        public static Tweener DOMoveY(this Transform target, float endValue, float duration, bool snapping = false)
        {
            return Float(target, () => target.position.y, v => target.position = new Vector3(target.position.x, v, target.position.z), endValue, duration, snapping);
        }

        public static Tweener DOLocalMoveY(this Transform target, float endValue, float duration, bool snapping = false)
        {
            return Float(target, () => target.localPosition.y, v => target.localPosition = new Vector3(target.localPosition.x, v, target.localPosition.z), endValue, duration, snapping);
        }

        public static Tweener DOScale(this Transform target, float endValue, float duration)
        {
            return target.DOScale(new Vector3(endValue, endValue, endValue), duration);
        }

        public static Tweener DOScale(this Transform target, Vector3 endValue, float duration)
        {
            return Vector(target, () => target.localScale, v => target.localScale = v, endValue, duration, false);
        }

        /// <summary>
        /// Rotates the euler angles: Fast by the shortest way, FastBeyond360 to the given angles, WorldAxisAdd by them.
        /// </summary>
        public static Tweener DORotate(this Transform target, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast)
        {
            TweenerCore<Vector3> t = new TweenerCore<Vector3>(target, () => target.eulerAngles, v => target.eulerAngles = v, endValue, duration, Lerp.Vector3, Lerp.Vector3Distance);
            if (mode == RotateMode.Fast)
            {
                t.resolve = (s, e) => s + new Vector3(Shortest(e.x - s.x), Shortest(e.y - s.y), Shortest(e.z - s.z));
            }
            else if (mode == RotateMode.WorldAxisAdd)
            {
                // WorldAxisAdd only adds the angles to the euler angles here, while DOTween
                // rotates about the world axes.
                t.resolve = (s, e) => s + e;
            }
            return t;
        }

        /// <summary>
        /// Moves through the waypoints in order along straight segments, from the position at the start.
        /// </summary>
        public static Tweener DOPath(this Transform target, Vector3[] path, float duration, PathType pathType = PathType.Linear, PathMode pathMode = PathMode.Full3D, int resolution = 10, Color? gizmoColor = null)
        {
            // pathType, pathMode, resolution and gizmoColor are ignored in this stub, so every
            // path is made of straight segments, unlike DOTween, where PathType.CatmullRom curves
            // through the points.
            Vector3[] points = (Vector3[])path.Clone();
            return new TweenerCore<Vector3>(target, () => target.position, v => target.position = v, points[points.Length - 1], duration,
                (s, e, f) => PathPoint(s, points, f), (s, e) => PathLength(s, points));
        }

        private static float PathLength(Vector3 start, Vector3[] points)
        {
            float length = 0f;
            Vector3 previous = start;
            foreach (Vector3 p in points)
            {
                length += (p - previous).magnitude;
                previous = p;
            }
            return length;
        }

        /// <summary>
        /// The point at the fraction f of the path's length.
        /// </summary>
        private static Vector3 PathPoint(Vector3 start, Vector3[] points, float f)
        {
            float left = PathLength(start, points) * f;
            Vector3 previous = start;
            foreach (Vector3 p in points)
            {
                float segment = (p - previous).magnitude;
                if (segment > 0f && left <= segment)
                {
                    return previous + (p - previous) * (left / segment);
                }
                left -= segment;
                previous = p;
            }
            return previous;
        }

        private static float Shortest(float delta)
        {
            delta %= 360f;
            return delta > 180f ? delta - 360f : delta < -180f ? delta + 360f : delta;
        }

        internal static Tweener Float(UnityEngine.Object target, Func<float> getter, Action<float> setter, float endValue, float duration, bool snapping)
        {
            return new TweenerCore<float>(target, getter, snapping ? v => setter(Mathf.Round(v)) : setter, endValue, duration, Lerp.Float, Lerp.FloatDistance);
        }

        private static Tweener Vector(UnityEngine.Object target, Func<Vector3> getter, Action<Vector3> setter, Vector3 endValue, float duration, bool snapping)
        {
            Action<Vector3> set = snapping ? v => setter(new Vector3(Mathf.Round(v.x), Mathf.Round(v.y), Mathf.Round(v.z))) : setter;
            return new TweenerCore<Vector3>(target, getter, set, endValue, duration, Lerp.Vector3, Lerp.Vector3Distance);
        }
    }

    public static class ShortcutExtensions46
    {
        /// <summary>
        /// Tweens the alpha of the image's color.
        /// </summary>
        public static Tweener DOFade(this Image target, float endValue, float duration)
        {
            return ShortcutExtensions.Float(target, () => target.color.a, v => target.color = new Color(target.color.r, target.color.g, target.color.b, v), endValue, duration, false);
        }

        public static Tweener DOColor(this Graphic target, Color endValue, float duration)
        {
            return new TweenerCore<Color>(target, () => target.color, v => target.color = v, endValue, duration, Lerp.Color, Lerp.ColorDistance);
        }

        public static Tweener DOAnchorPosX(this RectTransform target, float endValue, float duration, bool snapping = false)
        {
            return ShortcutExtensions.Float(target, () => target.anchoredPosition.x, v => target.anchoredPosition = new Vector2(v, target.anchoredPosition.y), endValue, duration, snapping);
        }

        public static Tweener DOAnchorPosY(this RectTransform target, float endValue, float duration, bool snapping = false)
        {
            return ShortcutExtensions.Float(target, () => target.anchoredPosition.y, v => target.anchoredPosition = new Vector2(target.anchoredPosition.x, v), endValue, duration, snapping);
        }

        public static Tweener DOSizeDelta(this RectTransform target, Vector2 endValue, float duration, bool snapping = false)
        {
            Action<Vector2> set = v => target.sizeDelta = snapping ? new Vector2(Mathf.Round(v.x), Mathf.Round(v.y)) : v;
            return new TweenerCore<Vector2>(target, () => target.sizeDelta, set, endValue, duration, Lerp.Vector2, Lerp.Vector2Distance);
        }
    }
}
