// Stand-in for UnityEngine.Input: the mouse as plain values that the host sets.
namespace UnityEngine
{
    public static class Input
    {
        private static readonly bool[] held = new bool[3];
        private static readonly bool[] heldBefore = new bool[3];

        public static Vector3 mousePosition { get; set; }

        /// <summary>
        /// Presses or releases a mouse button from the next frame on (the host's part: Unity reads the device).
        /// </summary>
        public static void SetMouseButton(int button, bool down)
        {
            held[button] = down;
        }

        public static bool GetMouseButton(int button)
        {
            return held[button];
        }

        public static bool GetMouseButtonDown(int button)
        {
            return held[button] && !heldBefore[button];
        }

        public static bool GetMouseButtonUp(int button)
        {
            return !held[button] && heldBefore[button];
        }

        internal static void EndFrame()
        {
            held.CopyTo(heldBefore, 0);
        }
    }
}
