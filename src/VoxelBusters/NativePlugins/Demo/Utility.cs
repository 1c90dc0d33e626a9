/*
 * When the component starts it saves a screenshot named Screenshot.png, and GetScreenshotPath
 * joins that same file name onto the persistent data path.
 */
using System.IO;
using UnityEngine;

namespace VoxelBusters.NativePlugins.Demo
{
    public class Utility : MonoBehaviour
    {
        private void Start()
        {
            Application.CaptureScreenshot("Screenshot.png");
        }

        static public string GetScreenshotPath()
        {
            return Path.Combine(Application.persistentDataPath, "Screenshot.png");
        }
    }
}
