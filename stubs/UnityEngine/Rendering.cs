// Stand-in for Unity's art and media types: plain value holders, as nothing is drawn or heard.
namespace UnityEngine
{
    public class ScriptableObject : Object
    {
    }

    public class Texture : Object
    {
        public int width { get; internal set; } = 1;

        public int height { get; internal set; } = 1;
    }

    public class Texture2D : Texture
    {
    }

    public class Sprite : Object
    {
        public Texture2D texture { get; private set; }

        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
        {
            // The rect and pivot are ignored here, while Unity's Sprite.Create cuts the sprite
            // from that rect and centres it on that pivot.
            return new Sprite { texture = texture, name = texture.name };
        }
    }

    public class Material : Object
    {
    }

    public class AudioClip : Object
    {
    }

    public class SpriteRenderer : Component
    {
        public Sprite sprite { get; set; }

        public Color color { get; set; } = Color.white;
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip { get; set; }

        public bool playOnAwake { get; set; } = true;

        public bool loop { get; set; }

        public float volume { get; set; } = 1f;

        public bool isPlaying { get; private set; }

        public void Play()
        {
            // isPlaying stays true until Stop is called, unlike Unity, where it turns false by
            // itself once a non-looping clip has finished.
            isPlaying = true;
            Debug.Log("Audio: " + clip?.name);
        }

        public void Stop()
        {
            isPlaying = false;
        }
    }

    public class Canvas : Behaviour
    {
    }

    public class Camera : Behaviour
    {
        public static Camera main
        {
            get
            {
                GameObject go = GameObject.FindGameObjectWithTag("MainCamera");
                return go == null ? null : go.GetComponent<Camera>();
            }
        }

        public float orthographicSize { get; set; } = 5f;

        public float aspect
        {
            get { return (float)Screen.width / Screen.height; }
        }

        public Rect rect { get; set; } = new Rect(0, 0, 1, 1);

        /// <summary>
        /// This handles an orthographic view only and ignores the camera's rect and rotation. Unity
        /// also projects through perspective cameras and honours both.
        /// </summary>
        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            Vector3 p = transform.position;
            return new Vector3(p.x + (position.x / Screen.width - 0.5f) * 2f * orthographicSize * aspect,
                p.y + (position.y / Screen.height - 0.5f) * 2f * orthographicSize, p.z + position.z);
        }

        public Ray ScreenPointToRay(Vector3 position)
        {
            return new Ray(ScreenToWorldPoint(position), Vector3.forward);
        }

        public Vector3 WorldToViewportPoint(Vector3 position)
        {
            Vector3 p = transform.position;
            return new Vector3((position.x - p.x) / (2f * orthographicSize * aspect) + 0.5f,
                (position.y - p.y) / (2f * orthographicSize) + 0.5f, position.z - p.z);
        }
    }
}
