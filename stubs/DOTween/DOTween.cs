// Stand-in for DOTween (DG.Tweening): the entry class and the tween list driven by the engine loop.
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    public delegate void DOSetter<T>(T pNewValue);

    public enum Ease
    {
        Linear,
        InCubic,
        OutCubic,
        InQuint,
        InBack,
        OutBack,
        OutBounce
    }

    public enum LoopType
    {
        Restart,
        Yoyo
    }

    public enum RotateMode
    {
        Fast,
        FastBeyond360,
        WorldAxisAdd
    }

    public enum PathType
    {
        Linear,
        CatmullRom
    }

    public enum PathMode
    {
        Full3D,
        TopDown2D
    }

    /// <summary>
    /// Creates sequences and virtual tweens; every playing tween is advanced once per frame by the engine loop.
    /// </summary>
    public static class DOTween
    {
        private static readonly List<Tween> active = new List<Tween>();

        static DOTween()
        {
            StandIn.Engine.Updating += Update;
            StandIn.Engine.Resetting += KillAll;
        }

        public static Sequence Sequence()
        {
            return new Sequence();
        }

        /// <summary>
        /// Tweens a value that lives nowhere but in the setter, from startValue to endValue.
        /// </summary>
        public static Tweener To(DOSetter<float> setter, float startValue, float endValue, float duration)
        {
            return new TweenerCore<float>(null, () => startValue, v => setter(v), endValue, duration, Lerp.Float, Lerp.FloatDistance);
        }

        internal static void Add(Tween t)
        {
            active.Add(t);
        }

        internal static void Remove(Tween t)
        {
            active.Remove(t);
        }

        private static void Update()
        {
            foreach (Tween t in active.ToArray())
            {
                if (t.over || t.sequence != null)
                {
                    continue;
                }
                t.elapsed += t.unscaled ? Time.unscaledDeltaTime : Time.deltaTime;
                t.Goto(t.elapsed);
            }
            active.RemoveAll(t => t.over || t.sequence != null);
        }

        private static void KillAll()
        {
            foreach (Tween t in active)
            {
                t.over = true;
            }
            active.Clear();
        }
    }
}
