// Stand-in for UnityEngine.Animator: stores triggers, bools and the state played, and fires the clip events that
// the game's logic waits for, read per controller class from Resources/AnimatorEvents.json:
// { "Class": { "trigger or state": [ ["Method", seconds], ["Method", seconds, intArgument] ] } };
// the key "enter" is the clip played when the animator is enabled. Art itself is not modelled.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace UnityEngine
{
    public class Animator : MonoBehaviour
    {
        private static Dictionary<string, Dictionary<string, JArray[]>> clips;

        [NonSerialized]
        private readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
        [NonSerialized]
        private List<JArray> pending = new List<JArray>();
        [NonSerialized]
        private float elapsed;
        [NonSerialized]
        private int triggerFrame = -1;
        [NonSerialized]
        private string waiting;

        public float speed { get; set; } = 1f;

        public string state { get; private set; }

        private static Dictionary<string, Dictionary<string, JArray[]>> Clips
        {
            get
            {
                if (clips == null)
                {
                    string file = Path.Combine(StandIn.Assets.Folder, "AnimatorEvents.json");
                    clips = File.Exists(file)
                        ? JsonConvert.DeserializeObject<Dictionary<string, Dictionary<string, JArray[]>>>(File.ReadAllText(file))
                        : new Dictionary<string, Dictionary<string, JArray[]>>();
                }
                return clips;
            }
        }

        /// <summary>
        /// A trigger set in the frame another one was taken stays set until that clip has ended.
        /// </summary>
        public void SetTrigger(string name)
        {
            if (triggerFrame == Time.frameCount)
            {
                waiting = name;
                return;
            }
            triggerFrame = Time.frameCount;
            Begin(name);
        }

        public void Play(string stateName)
        {
            Begin(stateName);
        }

        public void SetBool(string name, bool value)
        {
            bools[name] = value;
        }

        public bool GetBool(string name)
        {
            return bools.TryGetValue(name, out bool value) && value;
        }

        public void SetLayerWeight(int layerIndex, float weight)
        {
        }

        private void OnEnable()
        {
            waiting = null;
            Begin("enter");
        }

        /// <summary>
        /// Starts the clip of a trigger or state: its events replace those of the clip that was playing.
        /// </summary>
        private void Begin(string name)
        {
            foreach (MonoBehaviour b in gameObject.GetComponents<MonoBehaviour>())
            {
                for (Type t = b.GetType(); t != typeof(MonoBehaviour); t = t.BaseType)
                {
                    if (Clips.TryGetValue(t.Name, out var controller) && controller.TryGetValue(name, out JArray[] events))
                    {
                        state = name;
                        elapsed = 0f;
                        pending = events.OrderBy(e => (float)e[1]).ToList();
                        return;
                    }
                }
            }
            if (name != "enter")
            {
                state = name;
            }
        }

        private void Update()
        {
            elapsed += Time.deltaTime * speed;
            while (pending.Count > 0 && (float)pending[0][1] <= elapsed)
            {
                JArray e = pending[0];
                pending.RemoveAt(0);
                foreach (MonoBehaviour b in gameObject.GetComponents<MonoBehaviour>())
                {
                    if (e.Count > 2)
                    {
                        StandIn.Engine.Call(b, (string)e[0], (int)e[2]);
                    }
                    else
                    {
                        StandIn.Engine.Call(b, (string)e[0]);
                    }
                }
                if (!this || !gameObject.activeInHierarchy)
                {
                    return;
                }
            }
            if (pending.Count == 0 && waiting != null)
            {
                string name = waiting;
                waiting = null;
                SetTrigger(name);
            }
        }
    }
}
