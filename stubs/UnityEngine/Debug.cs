// Stand-in for the Unity engine (UnityEngine): a plain replacement so the game's scripts run outside Unity.
// The log, written to standard output.

namespace UnityEngine
{
    public static class Debug
    {
        public static void Log(object message)
        {
            System.Console.Out.WriteLine(message);
        }

        public static void LogError(object message)
        {
            System.Console.Out.WriteLine("Error: " + message);
        }

        /// <summary>An exception thrown by a message or coroutine: logged, and the frame goes on, as in the engine.</summary>
        public static void LogException(System.Exception e)
        {
            System.Console.Out.WriteLine("Exception: " + e);
        }
    }
}
