/*
 * Shows the app version and opens three social-profile links, each trying an app URL first and
 * falling back to a web URL. Each button starts a coroutine that opens the app URL and waits a
 * second. It then checks a flag set by the pause callback to decide whether the app took over or
 * the browser link is needed.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class AboutWindow : MonoBehaviour
{
    #region MEMBER VARS

    /// <summary>
    /// Shared by every open attempt: OnApplicationPause sets it, and OpenTwitter reads and clears
    /// it.
    /// </summary>
    private bool isAppLeft = false;

    public Text versionNumber;

    // Twitter links
    private string myTwitterApp = "twitter:///user?screen_name=example_dev";
    private string myTwitterURL = "http://www.twitter.com/example_dev";

    private string artTwitterApp = "twitter:///user?screen_name=example_artist";
    private string artTwitterURL = "http://www.twitter.com/example_artist";

    private string musicTwitterApp = "twitter:///user?screen_name=example_musician";
    private string musicTwitterURL = "http://www.twitter.com/example_musician";

    #endregion

    //======================================================

    #region MONOBEHAVIOUR FUNCTIONS

	private void Start ()
    {
        versionNumber.text = "V" + Application.version;
	}

    /// <summary>
    /// Sets the flag on both pause and resume, since inIsPause is not read.
    /// </summary>
    private void OnApplicationPause(bool inIsPause)
    { 
        isAppLeft = true;
    }

    #endregion

    //======================================================

    #region BUTTON ONCLICK FUNCTIONS

    public void OnMyTwitterButtonClicked()
    {
        StartCoroutine(OpenTwitter(myTwitterApp, myTwitterURL));
    }

    public void OnArtTwitterButtonClicked()
    {
        StartCoroutine(OpenTwitter(artTwitterApp, artTwitterURL));
    }

    public void OnMusicTwitterButtonClicked()
    {
        StartCoroutine(OpenTwitter(musicTwitterApp, musicTwitterURL));
    }

    #endregion

    //======================================================

    #region HELPER FUNCTIONS

    private IEnumerator OpenTwitter(string twitterApp, string twitterURL)
    {
        Singleton<AudioManager>.Instance.Play("UI Alternate Click");
        Application.OpenURL(twitterApp); // try to open the app first

        yield return new WaitForSeconds(1.0f); // wait for the app to resume, or not

        // If opening the app URL paused this app during the wait, the browser link is skipped. The
        // flag is cleared so the next click starts fresh.
        if(isAppLeft)
        {
            isAppLeft = false;
        }
        else
        {
            Application.OpenURL(twitterURL); // fallback to opening in a web browser
        }
    }

    #endregion
}
