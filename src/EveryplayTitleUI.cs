/*
 * Title-screen replay button that hides its own object when recording is unsupported, and plays a
 * click sound before opening the Everyplay replay view.
 */
using UnityEngine;
using UnityEngine.UI;

public class EveryplayTitleUI : MonoBehaviour
{
    void Start()
    {
        if (!Singleton<EveryplayHelper>.Instance.IsSupported())
        {
            gameObject.SetActive(false);
        }
    }

    public void OnEveryplayWatchReplaysButtonPressed()
    {
        Singleton<AudioManager>.Instance.Play("UI Zone Button Click", 1f, 1f);
        Singleton<EveryplayHelper>.Instance.Show();
    }
}
