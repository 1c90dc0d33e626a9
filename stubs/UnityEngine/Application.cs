// Stand-in for the Unity engine (UnityEngine): a plain replacement so the game's scripts run outside Unity.
// The application: where data is kept, its version, and the calls that leave the app (logged).
using System.IO;

namespace UnityEngine
{
    public static class Application
    {
        /// <summary>A blank 1x1 transparent PNG, the placeholder for a screenshot.</summary>
        private static readonly byte[] blankImage =
        {
            0x89, 0x50, 0x4E, 0x47, 0x0D, 0x0A, 0x1A, 0x0A, 0x00, 0x00, 0x00, 0x0D, 0x49, 0x48, 0x44, 0x52,
            0x00, 0x00, 0x00, 0x01, 0x00, 0x00, 0x00, 0x01, 0x08, 0x06, 0x00, 0x00, 0x00, 0x1F, 0x15, 0xC4,
            0x89, 0x00, 0x00, 0x00, 0x0B, 0x49, 0x44, 0x41, 0x54, 0x78, 0x9C, 0x63, 0x60, 0x00, 0x02, 0x00,
            0x00, 0x05, 0x00, 0x01, 0x7A, 0x5E, 0xAB, 0x3F, 0x00, 0x00, 0x00, 0x00, 0x49, 0x45, 0x4E, 0x44,
            0xAE, 0x42, 0x60, 0x82
        };

        public static int targetFrameRate = -1;

        public static string version { get { return "1.0"; } }

        /// <summary>The environment variable PERSISTENT_DATA_PATH, else data/ under the working directory; created if missing.</summary>
        public static string persistentDataPath
        {
            get
            {
                string path = System.Environment.GetEnvironmentVariable("PERSISTENT_DATA_PATH");
                if (string.IsNullOrEmpty(path))
                {
                    path = Path.Combine(Directory.GetCurrentDirectory(), "data");
                }
                Directory.CreateDirectory(path);
                return path;
            }
        }

        public static void OpenURL(string url)
        {
            System.Console.Out.WriteLine("Application.OpenURL: " + url);
        }

        /// <summary>Writes a blank placeholder image; a bare file name goes to persistentDataPath, as on a device.</summary>
        public static void CaptureScreenshot(string filename)
        {
            string path = Path.Combine(persistentDataPath, filename);
            File.WriteAllBytes(path, blankImage);
            System.Console.Out.WriteLine("Application.CaptureScreenshot: " + path);
        }
    }
}
