// Stand-in for UnityEngine.UI: plain value holders; a Button's onClick runs its listeners.
using System;
using UnityEngine.Events;

namespace UnityEngine.UI
{
    public class Graphic : MonoBehaviour
    {
        public Color color { get; set; } = Color.white;

        public Material material { get; set; }

        /// <summary>
        /// Image does not override this here, so it never resizes. Unity's Image sizes itself to
        /// its sprite.
        /// </summary>
        public void SetNativeSize()
        {
        }
    }

    public class Image : Graphic
    {
        public Sprite sprite { get; set; }

        private float fill = 1f;

        public float fillAmount
        {
            get { return fill; }
            set { fill = Mathf.Clamp01(value); }
        }
    }

    public class Text : Graphic
    {
        public string text { get; set; } = "";
    }

    public class Selectable : MonoBehaviour
    {
        public bool interactable { get; set; } = true;
    }

    public class Button : Selectable
    {
        [NonSerialized]
        private UnityEvent clicked = new UnityEvent();

        public UnityEvent onClick
        {
            get { return clicked; }
        }
    }

    public class Slider : Selectable
    {
        public float value { get; set; }
    }

    public class ScrollRect : MonoBehaviour
    {
        public Vector2 normalizedPosition { get; set; }
    }
}
