// Stand-in for UnityEngine.MonoBehaviour: lifecycle state, coroutines and Invoke by name.
using System.Collections;

namespace UnityEngine
{
    /// <summary>
    /// Unity's StartCoroutine(string), StopCoroutine(string), StopAllCoroutines, the parameterless
    /// CancelInvoke and IsInvoking are absent here.
    /// </summary>
    public class MonoBehaviour : Behaviour
    {
        [System.NonSerialized]
        internal bool awoken;
        [System.NonSerialized]
        internal bool live;
        [System.NonSerialized]
        internal bool started;

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            return StandIn.Scheduler.Start(this, routine);
        }

        public Coroutine StartCoroutine(string methodName, object value)
        {
            return StartCoroutine((IEnumerator)StandIn.Engine.Call(this, methodName, value));
        }

        public void StopCoroutine(Coroutine routine)
        {
            StandIn.Scheduler.Stop(routine);
        }

        public void StopCoroutine(IEnumerator routine)
        {
            StandIn.Scheduler.Stop(this, routine);
        }

        public void Invoke(string methodName, float time)
        {
            StandIn.Scheduler.Invoke(this, methodName, time, -1f);
        }

        public void InvokeRepeating(string methodName, float time, float repeatRate)
        {
            StandIn.Scheduler.Invoke(this, methodName, time, repeatRate);
        }

        public void CancelInvoke(string methodName)
        {
            StandIn.Scheduler.CancelInvoke(this, methodName);
        }
    }

    public class YieldInstruction
    {
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal readonly MonoBehaviour owner;
        internal readonly IEnumerator root;
        internal readonly System.Collections.Generic.Stack<IEnumerator> stack = new System.Collections.Generic.Stack<IEnumerator>();
        internal object waitingFor;
        internal int yieldFrame;
        internal float waitUntil;
        internal bool done;

        internal Coroutine(MonoBehaviour owner, IEnumerator root)
        {
            this.owner = owner;
            this.root = root;
            stack.Push(root);
        }
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }
}
