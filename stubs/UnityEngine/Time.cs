// Stand-in for the Unity engine (UnityEngine): a plain replacement so the game's scripts run outside Unity.
// Game time, advanced by the host's frame step.

namespace UnityEngine
{
    public static class Time
    {
        private static float scale = 1f;
        private static double unscaledExact;

        /// <summary>Scaled time since the world began, kept exact for coroutine waits.</summary>
        internal static double exactTime;

        public static float time { get { return (float)exactTime; } }
        public static float unscaledTime { get { return (float)unscaledExact; } }
        public static float deltaTime { get; private set; }
        public static float unscaledDeltaTime { get; private set; }
        public static float smoothDeltaTime { get { return deltaTime; } }
        public static int frameCount { get; private set; }

        public static float timeScale
        {
            get { return scale; }
            set { scale = value < 0f ? 0f : value; }
        }

        internal static void Advance(float delta)
        {
            frameCount++;
            unscaledDeltaTime = delta;
            deltaTime = delta * scale;
            unscaledExact += delta;
            exactTime += deltaTime;
        }

        internal static void Reset()
        {
            scale = 1f;
            unscaledExact = 0;
            exactTime = 0;
            deltaTime = 0f;
            unscaledDeltaTime = 0f;
            frameCount = 0;
        }
    }
}
