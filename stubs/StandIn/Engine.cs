// Stand-in for the Unity player loop: object registry, lifecycle messages, frames, Destroy and scene loads.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using Object = UnityEngine.Object;

namespace StandIn
{
    /// <summary>
    /// The one entry that Unity does not have: the host (the example, a test) runs frames with it.
    /// </summary>
    public static class Engine
    {
        private static readonly List<GameObject> objects = new List<GameObject>();
        private static readonly List<MonoBehaviour> live = new List<MonoBehaviour>();
        private static readonly List<KeyValuePair<Object, float>> destroyQueue = new List<KeyValuePair<Object, float>>();
        private static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();
        private static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        private static string pendingScene;

        internal static event Action Updating;

        internal static event Action Resetting;

        /// <summary>
        /// Runs frames for the given seconds of unscaled time (at least one frame).
        /// </summary>
        public static void Run(float seconds)
        {
            float end = Time.unscaledTime + seconds;
            do
            {
                Frame();
            }
            while (Time.unscaledTime < end - 0.0001f);
        }

        /// <summary>
        /// Runs frames until the condition holds or the seconds of unscaled time pass; tells whether it held.
        /// </summary>
        public static bool RunUntil(Func<bool> condition, float seconds = 60f)
        {
            float end = Time.unscaledTime + seconds;
            while (!condition())
            {
                if (Time.unscaledTime >= end)
                {
                    return false;
                }
                Frame();
            }
            return true;
        }

        /// <summary>
        /// Registers what makes a scene's objects when the game loads it by name, as its scene file would.
        /// </summary>
        public static void RegisterScene(string name, Action build)
        {
            scenes[name] = build;
        }

        /// <summary>
        /// Destroys every object and clears the loop, the clock and the scene, as at the start of the player.
        /// </summary>
        public static void Reset()
        {
            foreach (GameObject go in objects.ToArray())
            {
                if (go.transform.parent == null)
                {
                    DestroyNow(go, false);
                }
            }
            objects.Clear();
            live.Clear();
            destroyQueue.Clear();
            pendingScene = null;
            scenes.Clear();
            Scheduler.Clear();
            Resetting?.Invoke();
            Time.timeScale = 1f;
            Time.time = Time.unscaledTime = Time.deltaTime = Time.unscaledDeltaTime = 0f;
            Time.frameCount = 0;
            SceneManager.Reset();
        }

        private static void Frame()
        {
            Time.frameCount++;
            // Every frame moves the clock on by the fixed Time.FrameStep, unlike Unity, which
            // measures each frame's real time, so the same run of frames always gives the same
            // times.
            Time.unscaledDeltaTime = Time.FrameStep;
            Time.deltaTime = Time.FrameStep * Time.timeScale;
            Time.unscaledTime += Time.unscaledDeltaTime;
            Time.time += Time.deltaTime;

            foreach (MonoBehaviour b in live.ToArray())
            {
                if (b.live && !b.started)
                {
                    b.started = true;
                    if (Call(b, "Start") is System.Collections.IEnumerator routine)
                    {
                        b.StartCoroutine(routine);
                    }
                }
            }
            if (Time.timeScale > 0f)
            {
                // FixedUpdate and the physics step run exactly once per frame here (none while
                // timeScale is 0), while Unity runs them as many times as its fixed timestep fits
                // into the frame's time, which can be zero or several.
                Send("FixedUpdate");
                Physics2D.Step();
            }
            Send("Update");
            Scheduler.Step();
            Updating?.Invoke();
            Send("LateUpdate");
            Input.EndFrame();
            EndOfFrame();
        }

        private static void Send(string message)
        {
            foreach (MonoBehaviour b in live.ToArray())
            {
                if (b.live && b.started)
                {
                    Call(b, message);
                }
            }
        }

        internal static void Broadcast(string message)
        {
            foreach (MonoBehaviour b in live.ToArray())
            {
                Call(b, message);
            }
        }

        private static void EndOfFrame()
        {
            KeyValuePair<Object, float>[] due = destroyQueue.Where(d => d.Value <= Time.time).ToArray();
            destroyQueue.RemoveAll(d => d.Value <= Time.time);
            foreach (KeyValuePair<Object, float> d in due)
            {
                if (d.Key)
                {
                    DestroyNow(d.Key, true);
                }
            }
            if (pendingScene != null)
            {
                string scene = pendingScene;
                pendingScene = null;
                foreach (GameObject go in objects.ToArray())
                {
                    if (go && go.transform.parent == null && !go.persistent)
                    {
                        DestroyNow(go, true);
                    }
                }
                // Unity logs nothing when a scene loads; this line only adds console output.
                Debug.Log("Scene loaded: " + scene);
                scenes.TryGetValue(scene, out Action build);
                SceneManager.Loaded(scene, build);
            }
        }

        internal static void LoadScene(string name)
        {
            pendingScene = name;
        }

        internal static IEnumerable<GameObject> SceneObjects()
        {
            return objects.Where(g => !g.destroyed).ToArray();
        }

        internal static void Register(GameObject go)
        {
            objects.Add(go);
        }

        internal static void ScheduleDestroy(Object obj, float delay)
        {
            destroyQueue.Add(new KeyValuePair<Object, float>(obj, Time.time + delay));
        }

        private static void DestroyNow(Object obj, bool messages)
        {
            if (obj is GameObject go)
            {
                if (messages)
                {
                    go.SetActive(false);
                }
                foreach (Transform child in go.transform.children.ToArray())
                {
                    DestroyNow(child.gameObject, messages);
                }
                foreach (Component c in go.components.ToArray())
                {
                    DestroyNow(c, messages);
                }
                go.transform.children.Clear();
                if (go.transform.parent != null)
                {
                    go.transform.parent.children.Remove(go.transform);
                }
                go.destroyed = true;
                objects.Remove(go);
            }
            else if (obj is Component c && !c.destroyed)
            {
                if (c is MonoBehaviour b)
                {
                    if (b.live)
                    {
                        b.live = false;
                        live.Remove(b);
                        if (messages)
                        {
                            Call(b, "OnDisable");
                        }
                    }
                    if (b.awoken && messages)
                    {
                        Call(b, "OnDestroy");
                    }
                }
                c.destroyed = true;
                if (c is Collider2D collider)
                {
                    Physics2D.Unregister(collider);
                }
                if (!(c is Transform))
                {
                    c.gameObject.components.Remove(c);
                }
            }
        }

        /// <summary>
        /// Brings the behaviours of an object and its children in line with their active and enabled state:
        /// Awake on the first activation, then OnEnable or OnDisable.
        /// </summary>
        internal static void Refresh(GameObject go)
        {
            if (go.isAsset || go.destroyed)
            {
                return;
            }
            foreach (Component c in go.components.ToArray())
            {
                Refresh(c);
            }
            foreach (Transform child in go.transform.children.ToArray())
            {
                Refresh(child.gameObject);
            }
        }

        internal static void Refresh(Component c)
        {
            if (!(c is MonoBehaviour b) || b.destroyed || b.gameObject.isAsset)
            {
                return;
            }
            bool active = b.gameObject.activeInHierarchy;
            if (active && !b.awoken)
            {
                b.awoken = true;
                Call(b, "Awake");
            }
            bool should = b.gameObject.activeInHierarchy && b.enabled && !b.destroyed;
            if (should && !b.live)
            {
                b.live = true;
                live.Add(b);
                Call(b, "OnEnable");
            }
            else if (!should && b.live)
            {
                b.live = false;
                live.Remove(b);
                if (!b.gameObject.activeInHierarchy)
                {
                    Scheduler.StopAll(b);
                }
                Call(b, "OnDisable");
            }
        }

        /// <summary>
        /// Calls a message or named method on a behaviour the way Unity does: found by name on the most derived
        /// class that declares it, public or not; an exception is logged and the frame goes on.
        /// </summary>
        internal static object Call(MonoBehaviour b, string name, params object[] args)
        {
            MethodInfo m = Find(b.GetType(), name, args.Length);
            if (m == null)
            {
                return null;
            }
            try
            {
                return m.Invoke(b, m.GetParameters().Length == args.Length ? args : new object[m.GetParameters().Length]);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException);
                return null;
            }
        }

        private static MethodInfo Find(Type type, string name, int argCount)
        {
            var key = (type, name, argCount);
            if (!methods.TryGetValue(key, out MethodInfo found))
            {
                for (Type t = type; t != null && t != typeof(MonoBehaviour) && found == null; t = t.BaseType)
                {
                    found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .Where(x => x.Name == name && x.GetParameters().Length <= argCount)
                        .OrderByDescending(x => x.GetParameters().Length)
                        .FirstOrDefault();
                }
                methods[key] = found;
            }
            return found;
        }
    }
}
