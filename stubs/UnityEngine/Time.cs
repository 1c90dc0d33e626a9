// Stand-in for the Unity engine (UnityEngine): a plain replacement so the game's scripts run outside Unity.
// Game time, advanced by the host's frame step.

namespace UnityEngine
{
    public static class Time
    {
        private static float scale = 1f;

        /// <summary>Scaled time since the world began, kept exact for coroutine waits.</summary>
        internal static double exactTime;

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
            exactTime += deltaTime;
        }

        internal static void Reset()
        {
            scale = 1f;
            exactTime = 0;
            deltaTime = 0f;
            unscaledDeltaTime = 0f;
            frameCount = 0;
        }
    }
}
