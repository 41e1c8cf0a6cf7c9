// Stand-in for DOTween (DG.Tweening): Tween, Tweener and Sequence, played on frame time.
using System;
using System.Collections.Generic;
using UnityEngine;
using Object = UnityEngine.Object;

namespace DG.Tweening
{
    /// <summary>
    /// A tween or sequence: waits its delay, starts (capturing its start value), plays its loops and fires
    /// OnComplete once at the end. A destroyed target kills it silently.
    /// </summary>
    public abstract class Tween
    {
        /// <summary>
        /// Frame times are summed floats: an end this close counts as reached.
        /// </summary>
        private const float Tolerance = 0.0001f;

        internal Object target;
        internal float duration;
        internal float delay;
        internal int loops = 1;
        internal LoopType loopType;
        internal Ease ease;
        internal bool unscaled;
        internal bool speedBased;
        internal TweenCallback onComplete;
        internal Sequence sequence;
        internal float elapsed;
        internal bool started;
        internal bool over;

        internal Tween()
        {
            DOTween.Add(this);
        }

        internal bool Alive
        {
            get
            {
                if (!over && !ReferenceEquals(target, null) && (target == null || (target is Component c && c.gameObject == null)))
                {
                    over = true;
                }
                return !over;
            }
        }

        /// <summary>
        /// Moves the tween to the given time since it was created (or since its place in a sequence).
        /// </summary>
        internal void Goto(float time)
        {
            if (!Alive || time + Tolerance < delay)
            {
                return;
            }
            Begin();
            float t = Math.Max(time - delay, 0f);
            if (loops >= 0 && t + Tolerance >= duration * loops)
            {
                Finish();
            }
            else
            {
                Render(t, false);
            }
        }

        /// <summary>
        /// Jumps to the end of the last loop and fires OnComplete.
        /// </summary>
        internal void Finish()
        {
            Begin();
            Render(0f, true);
            over = true;
            if (onComplete != null)
            {
                try
                {
                    onComplete();
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                }
            }
        }

        private void Begin()
        {
            if (!started)
            {
                started = true;
                Startup();
            }
        }

        internal abstract void Startup();

        internal abstract void Render(float t, bool atEnd);
    }

    public abstract class Tweener : Tween
    {
        internal abstract void SetFrom();
    }

    /// <summary>
    /// A tweener over one value read by a getter and written by a setter.
    /// </summary>
    internal sealed class TweenerCore<T> : Tweener
    {
        private readonly Func<T> getter;
        private readonly Action<T> setter;
        private readonly Func<T, T, float, T> lerp;
        private readonly Func<T, T, float> distance;
        private T start;
        private T end;
        private bool from;

        /// <summary>
        /// Turns the captured start and the given end into the real end (relative or shortest rotations).
        /// </summary>
        internal Func<T, T, T> resolve;

        internal TweenerCore(Object target, Func<T> getter, Action<T> setter, T endValue, float duration, Func<T, T, float, T> lerp, Func<T, T, float> distance)
        {
            this.target = target;
            this.getter = getter;
            this.setter = setter;
            this.lerp = lerp;
            this.distance = distance;
            this.duration = duration;
            end = endValue;
        }

        internal override void SetFrom()
        {
            from = true;
            start = end;
            end = getter();
            setter(start);
        }

        internal override void Startup()
        {
            if (!from)
            {
                start = getter();
            }
            if (resolve != null)
            {
                end = resolve(start, end);
            }
            if (speedBased)
            {
                duration = distance(start, end) / duration;
            }
        }

        internal override void Render(float t, bool atEnd)
        {
            int loop;
            float frac;
            if (atEnd)
            {
                loop = Math.Max(loops, 1) - 1;
                frac = 1f;
            }
            else
            {
                loop = (int)(t / duration);
                frac = t / duration - loop;
            }
            if (loopType == LoopType.Yoyo && loop % 2 == 1)
            {
                frac = 1f - frac;
            }
            setter(lerp(start, end, frac));
        }
    }

    /// <summary>
    /// Plays the tweens inserted in it on its own clock; it lasts until the end of its last child.
    /// </summary>
    public sealed class Sequence : Tween
    {
        private readonly List<KeyValuePair<float, Tween>> children = new List<KeyValuePair<float, Tween>>();

        internal void Insert(float atPosition, Tween t)
        {
            t.sequence = this;
            DOTween.Remove(t);
            children.Add(new KeyValuePair<float, Tween>(atPosition, t));
            duration = Math.Max(duration, atPosition + t.delay + t.duration * Math.Max(t.loops, 1));
        }

        internal override void Startup()
        {
        }

        internal override void Render(float t, bool atEnd)
        {
            foreach (KeyValuePair<float, Tween> child in children)
            {
                if (!atEnd)
                {
                    child.Value.Goto(t - child.Key);
                }
                else if (child.Value.Alive)
                {
                    child.Value.Finish();
                }
            }
        }
    }

    /// <summary>
    /// Interpolation and distance of the tweened value types.
    /// </summary>
    internal static class Lerp
    {
        internal static readonly Func<float, float, float, float> Float = (a, b, t) => a + (b - a) * t;

        internal static readonly Func<float, float, float> FloatDistance = (a, b) => Math.Abs(b - a);

        internal static readonly Func<Vector3, Vector3, float, Vector3> Vector3 = (a, b, t) => a + (b - a) * t;

        internal static readonly Func<Vector3, Vector3, float> Vector3Distance = (a, b) => (b - a).magnitude;

        internal static readonly Func<Vector2, Vector2, float, Vector2> Vector2 = (a, b, t) => a + (b - a) * t;

        internal static readonly Func<Vector2, Vector2, float> Vector2Distance = (a, b) => (b - a).magnitude;

        internal static readonly Func<Color, Color, float, Color> Color = (a, b, t) =>
            new UnityEngine.Color(a.r + (b.r - a.r) * t, a.g + (b.g - a.g) * t, a.b + (b.b - a.b) * t, a.a + (b.a - a.a) * t);

        internal static readonly Func<Color, Color, float> ColorDistance = (a, b) =>
            Math.Max(Math.Max(Math.Abs(b.r - a.r), Math.Abs(b.g - a.g)), Math.Max(Math.Abs(b.b - a.b), Math.Abs(b.a - a.a)));
    }
}
