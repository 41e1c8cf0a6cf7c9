// Stand-in for UnityEngine.Component and Behaviour.
namespace UnityEngine
{
    public class Component : Object
    {
        [System.NonSerialized]
        private GameObject owner;

        public GameObject gameObject
        {
            get { return owner; }
            internal set
            {
                owner = value;
                if (this is Collider2D collider)
                {
                    Physics2D.Register(collider);
                }
            }
        }

        public Transform transform
        {
            get { return owner.transform; }
        }

        public string tag
        {
            get { return owner.tag; }
            set { owner.tag = value; }
        }

        /// <summary>
        /// A tag that is not defined just gives false here, while Unity reports an error.
        /// </summary>
        public bool CompareTag(string tag)
        {
            return owner.tag == tag;
        }

        public T GetComponent<T>()
        {
            return owner.GetComponent<T>();
        }

        public T[] GetComponents<T>()
        {
            return owner.GetComponents<T>();
        }

        public T GetComponentInChildren<T>()
        {
            return owner.GetComponentInChildren<T>();
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            return owner.GetComponentsInChildren<T>(includeInactive);
        }

        public void SendMessage(string methodName)
        {
            owner.SendMessage(methodName);
        }
    }

    public class Behaviour : Component
    {
        private bool isEnabled = true;

        public bool enabled
        {
            get { return isEnabled; }
            set
            {
                if (value == isEnabled)
                {
                    return;
                }
                isEnabled = value;
                StandIn.Engine.Refresh(this);
            }
        }
    }
}
