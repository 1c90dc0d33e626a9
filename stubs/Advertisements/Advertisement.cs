// Stand-in for Unity Ads (UnityEngine.Advertisements): ads are always ready; showing one is logged, and its
// result comes on a later frame: Finished, unless a test chose another.
namespace UnityEngine.Advertisements
{
    public enum ShowResult
    {
        Failed,
        Skipped,
        Finished
    }

    public class ShowOptions
    {
        public System.Action<ShowResult> resultCallback { get; set; }
    }

    public static class Advertisement
    {
        static Advertisement()
        {
            Engine.OnReset += () => ResultForTest = ShowResult.Finished;
        }

        /// <summary>The result the next ads give; only tests set it. A fresh world (Engine.Reset) sets Finished again.</summary>
        public static ShowResult ResultForTest { get; set; } = ShowResult.Finished;

        public static bool IsReady(string placementId = null)
        {
            return true;
        }

        public static void Show(string placementId, ShowOptions options = null)
        {
            Debug.Log("Ad shown: " + placementId);
            ShowResult result = ResultForTest;
            if (options != null && options.resultCallback != null)
            {
                Engine.NextFrame(() => options.resultCallback(result));
            }
        }
    }
}
