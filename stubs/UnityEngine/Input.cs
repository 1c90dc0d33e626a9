// Stand-in for the Unity engine (UnityEngine): a plain replacement so the game's scripts run outside Unity.
// The player's input: a tap from the host is mouse button 0 for one frame; there are no touches.

namespace UnityEngine
{
    public enum TouchPhase
    {
        Began
    }

    public struct Touch
    {
        public Vector2 position { get; set; }
        public TouchPhase phase { get; set; }
    }

    public static class Input
    {
        private static bool tapPending;
        private static Vector3 tapPixel;
        private static Vector3 pointer;

        internal static bool tapping;

        public static bool GetMouseButtonDown(int button)
        {
            return button == 0 && tapping;
        }

        public static Vector3 mousePosition { get { return pointer; } }

        public static int touchCount { get { return 0; } }

        public static Touch GetTouch(int index)
        {
            throw new System.ArgumentException("Index out of bounds.");
        }

        internal static void Tap(Vector2 pixel)
        {
            tapPending = true;
            tapPixel = pixel;
        }

        internal static void BeginFrame()
        {
            tapping = tapPending;
            tapPending = false;
            if (tapping)
            {
                pointer = tapPixel;
            }
        }

        internal static void EndFrame()
        {
            tapping = false;
        }

        internal static void Reset()
        {
            tapPending = false;
            tapping = false;
            pointer = Vector3.zero;
        }
    }
}
