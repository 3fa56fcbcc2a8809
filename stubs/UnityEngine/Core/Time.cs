// Stand-in for UnityEngine.Time: the host's frame clock.
namespace UnityEngine
{
    public static class Time
    {
        internal static float s_FixedAccumulator;
        public static float time { get; internal set; }
        public static float deltaTime { get; internal set; }
        public static float unscaledTime { get; internal set; }
        public static float fixedDeltaTime { get; set; } = 0.02f;
        public static float timeScale { get; set; } = 1f;
        public static int frameCount { get; internal set; }
        public static int renderedFrameCount { get; internal set; }

        internal static void Reset()
        {
            time = deltaTime = unscaledTime = s_FixedAccumulator = 0f;
            fixedDeltaTime = 0.02f;
            timeScale = 1f;
            frameCount = renderedFrameCount = 0;
        }
    }
}
