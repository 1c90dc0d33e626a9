using UnityEngine;
using UnityEngine.UI;

public class PauseScreen : Singleton<PauseScreen>
{
    public Text score;
    public Text wave;

    protected PauseScreen()
    {
        // guarantee this will always be a singleton only - can't use the constructor!
    }

    /// <summary>
    /// Refreshes each time the pause screen is shown, so the score and wave are current.
    /// </summary>
    void OnEnable()
    {
        UpdateUI();
    }

    // update the UI to show the latest score and wave count
    private void UpdateUI()
    {
        score.text = "Score: " + GameController.Instance.Score.ToString("N0");
        wave.text = "Wave " + GameController.Instance.waveNumber.ToString();
    }

    public void OnHomeButtonPressed()
    {
        AudioManager.Instance.Play("UI Zone Button Click");

        // Unpauses before going home, so that call runs with the game unpaused.
        GameController.Instance.UnPause();
        GameController.Instance.HomeButtonPressed();
    }

    public void OnResumeButtonPressed()
    {
        AudioManager.Instance.Play("UI Zone Button Click");
        
        GameController.Instance.UnPause();
    }
}
