// Stand-in for DOTween (DG.Tweening): the chained settings (TweenSettingsExtensions) and Kill/Complete (TweenExtensions).
using UnityEngine;

namespace DG.Tweening
{
    public static class TweenSettingsExtensions
    {
        /// <summary>
        /// Stores the ease; values are interpolated linearly.
        /// </summary>
        public static T SetEase<T>(this T t, Ease ease) where T : Tween
        {
            t.ease = ease;
            return t;
        }

        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween
        {
            t.onComplete = action;
            return t;
        }

        /// <summary>
        /// Plays from the given value to the current one; the target jumps to the given value at once.
        /// </summary>
        public static T From<T>(this T t) where T : Tweener
        {
            t.SetFrom();
            return t;
        }

        /// <summary>
        /// With true, the tween runs on unscaled time (also while Time.timeScale is 0).
        /// </summary>
        public static T SetUpdate<T>(this T t, bool isIndependentUpdate) where T : Tween
        {
            t.unscaled = isIndependentUpdate;
            return t;
        }

        /// <summary>
        /// Makes the duration a speed in units per second; the duration becomes distance / speed when it starts.
        /// </summary>
        public static T SetSpeedBased<T>(this T t) where T : Tween
        {
            return t.SetSpeedBased(true);
        }

        public static T SetSpeedBased<T>(this T t, bool isSpeedBased) where T : Tween
        {
            t.speedBased = isSpeedBased;
            return t;
        }

        public static T SetDelay<T>(this T t, float delay) where T : Tween
        {
            t.delay = delay;
            return t;
        }

        /// <summary>
        /// Plays the tween the given number of times (-1: forever); OnComplete fires after the last.
        /// </summary>
        public static T SetLoops<T>(this T t, int loops) where T : Tween
        {
            t.loops = loops;
            return t;
        }

        public static T SetLoops<T>(this T t, int loops, LoopType loopType) where T : Tween
        {
            t.loops = loops;
            t.loopType = loopType;
            return t;
        }

        /// <summary>
        /// Puts the tween under the sequence at the given time (plus the tween's own delay).
        /// </summary>
        public static Sequence Insert(this Sequence s, float atPosition, Tween t)
        {
            s.Insert(atPosition, t);
            return s;
        }

        public static Sequence AppendInterval(this Sequence s, float interval)
        {
            s.duration += interval;
            return s;
        }

        /// <summary>
        /// Accepted and ignored: the path's orientation is not modelled.
        /// </summary>
        public static Tweener SetLookAt(this Tweener t, float lookAhead, Vector3? forwardDirection = null, Vector3? up = null)
        {
            return t;
        }
    }

    public static class TweenExtensions
    {
        /// <summary>
        /// Stops the tween; with complete, it first jumps to the end and fires OnComplete.
        /// </summary>
        public static void Kill(this Tween t, bool complete = false)
        {
            if (complete && t.Alive)
            {
                t.Finish();
            }
            t.over = true;
        }

        /// <summary>
        /// Jumps to the end and fires OnComplete.
        /// </summary>
        public static void Complete(this Tween t)
        {
            if (t.Alive)
            {
                t.Finish();
            }
        }
    }
}
