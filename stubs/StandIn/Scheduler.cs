// Stand-in for Unity's coroutine and Invoke scheduling.
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace StandIn
{
    internal static class Scheduler
    {
        private sealed class Invocation
        {
            public MonoBehaviour owner;
            public string method;
            public float due;
            public float repeat;
        }

        private static readonly List<Coroutine> coroutines = new List<Coroutine>();
        private static readonly List<Invocation> invocations = new List<Invocation>();

        public static Coroutine Start(MonoBehaviour owner, IEnumerator routine)
        {
            if (!owner.gameObject.activeInHierarchy)
            {
                Debug.Log("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
                return null;
            }
            Coroutine c = new Coroutine(owner, routine);
            coroutines.Add(c);
            Advance(c);
            return c;
        }

        public static void Stop(Coroutine c)
        {
            if (c != null)
            {
                Finish(c);
            }
        }

        public static void Stop(MonoBehaviour owner, IEnumerator routine)
        {
            foreach (Coroutine c in coroutines.ToArray())
            {
                if (c.owner == owner && c.root == routine)
                {
                    Finish(c);
                }
            }
        }

        public static void StopAll(MonoBehaviour owner)
        {
            foreach (Coroutine c in coroutines.ToArray())
            {
                if (ReferenceEquals(c.owner, owner))
                {
                    Finish(c);
                }
            }
        }

        public static void Invoke(MonoBehaviour owner, string method, float time, float repeat)
        {
            invocations.Add(new Invocation { owner = owner, method = method, due = Time.time + time, repeat = repeat });
        }

        public static void CancelInvoke(MonoBehaviour owner, string method)
        {
            invocations.RemoveAll(i => ReferenceEquals(i.owner, owner) && (method == null || i.method == method));
        }

        public static void Clear()
        {
            coroutines.Clear();
            invocations.Clear();
        }

        /// <summary>
        /// Fires the due invocations, then resumes the coroutines whose wait is over.
        /// </summary>
        public static void Step()
        {
            foreach (Invocation i in invocations.ToArray())
            {
                if (!i.owner)
                {
                    invocations.Remove(i);
                }
                else if (i.due <= Time.time + 0.0001f && invocations.Contains(i))
                {
                    if (i.repeat < 0f)
                    {
                        invocations.Remove(i);
                    }
                    else
                    {
                        i.due += i.repeat;
                    }
                    Engine.Call(i.owner, i.method);
                }
            }
            foreach (Coroutine c in coroutines.ToArray())
            {
                if (c.done)
                {
                    continue;
                }
                if (!c.owner || !c.owner.gameObject.activeInHierarchy)
                {
                    Finish(c);
                }
                else if (Ready(c))
                {
                    Advance(c);
                }
            }
        }

        private static bool Ready(Coroutine c)
        {
            switch (c.waitingFor)
            {
                case null:
                    return Time.frameCount > c.yieldFrame;
                case WaitForSeconds w:
                    return Time.time >= c.waitUntil - 0.0001f;
                case Coroutine inner:
                    return inner.done;
                // Unity gives WaitForEndOfFrame and WaitForFixedUpdate their own resume points,
                // but here any other yielded object is just a wait until the next frame's step.
                case WWW www:
                    www.Wait();
                    return true;
                default:
                    return Time.frameCount > c.yieldFrame;
            }
        }

        private static void Advance(Coroutine c)
        {
            while (!c.done)
            {
                IEnumerator top = c.stack.Peek();
                bool more;
                try
                {
                    more = top.MoveNext();
                }
                catch (System.Exception e)
                {
                    Debug.LogException(e);
                    Finish(c);
                    return;
                }
                if (!more)
                {
                    c.stack.Pop();
                    if (c.stack.Count == 0)
                    {
                        Finish(c);
                        return;
                    }
                    continue;
                }
                object y = top.Current;
                if (y is IEnumerator nested && !(y is WWW))
                {
                    c.stack.Push(nested);
                    continue;
                }
                c.waitingFor = y;
                c.yieldFrame = Time.frameCount;
                if (y is WaitForSeconds w)
                {
                    c.waitUntil = Time.time + w.seconds;
                }
                return;
            }
        }

        private static void Finish(Coroutine c)
        {
            c.done = true;
            coroutines.Remove(c);
        }
    }
}
