// Stand-in for UnityEngine.Time: follows EngineLoop's frames of 1/60 s, scaled by timeScale.
namespace UnityEngine
{
    public static class Time
    {
        static float frameDelta;
        internal static bool inFixedStep;

        public static float timeScale = 1f;
        /// <summary>
        /// Starts at EngineLoop.FrameTime, where Unity's fixedDeltaTime starts at 0.02 s.
        /// </summary>
        public static float fixedDeltaTime { get; set; } = EngineLoop.FrameTime;
        public static float deltaTime { get { return inFixedStep ? fixedDeltaTime : frameDelta; } }
        public static float unscaledDeltaTime { get; private set; }
        public static float time { get; private set; }
        public static float unscaledTime { get; private set; }
        /// <summary>
        /// A running sum of fixed frame times, where Unity reads a real clock.
        /// </summary>
        public static float realtimeSinceStartup { get { return unscaledTime; } }
        public static int frameCount { get; private set; }

        internal static void BeginFrame()
        {
            frameCount++;
            unscaledDeltaTime = EngineLoop.FrameTime;
            unscaledTime += unscaledDeltaTime;
            frameDelta = EngineLoop.FrameTime * timeScale;
            time += frameDelta;
        }

        internal static void Reset()
        {
            frameDelta = 0f;
            timeScale = 1f;
            fixedDeltaTime = EngineLoop.FrameTime;
            unscaledDeltaTime = 0f;
            time = 0f;
            unscaledTime = 0f;
            frameCount = 0;
            inFixedStep = false;
        }
    }
}
