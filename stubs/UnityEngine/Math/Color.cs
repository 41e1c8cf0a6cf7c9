// Stand-in for UnityEngine.Color: a plain value type.
namespace UnityEngine
{
    /// <summary>
    /// Only fields, two constructors and three colors; Unity's arithmetic operators, Lerp and other
    /// named colors are absent here.
    /// </summary>
    public struct Color
    {
        public float r;
        public float g;
        public float b;
        public float a;

        public Color(float r, float g, float b, float a)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }

        public Color(float r, float g, float b)
            : this(r, g, b, 1f)
        {
        }

        public static Color white => new Color(1f, 1f, 1f, 1f);
        public static Color clear => new Color(0f, 0f, 0f, 0f);
        public static Color red => new Color(1f, 0f, 0f, 1f);
    }
}
