// Stand-in for UnityEngine.Time: a fixed frame step, scaled and unscaled.
namespace UnityEngine
{
    public static class Time
    {
        internal const float FrameStep = 1f / 60f;

        public static float timeScale { get; set; } = 1f;

        public static float deltaTime { get; internal set; }

        internal static float unscaledDeltaTime { get; set; }

        internal static float time { get; set; }

        public static float unscaledTime { get; internal set; }

        internal static int frameCount { get; set; }
    }
}
