/*
 * Shows and hides the game's UI panels by state. Start calls Reset to hide every panel, and each
 * ChangeState method then sets which parents are active. Update copies the controller's score into
 * its text each frame. The wave label fades in on a wave intro and fades out when play runs again.
 * Power-up display is handed to a PowerUpUIBar on its parent.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class GameUIController : Singleton<GameUIController>
{
	public GameController gameController;
	public GameObject gameUIParent;
	public GameObject tutorialUIParent;
	public GameObject pauseUIParent; 
	public GameObject goalsUIParent;
	public GameObject powerUpUIParent;
	public Text score;
	public GameObject scoreParent;
	public Text waveNumber;
	public GameObject pauseButton;

	protected GameUIController() {}

	// Use this for initialization
	void Start()
	{
		Reset();
	}

	public void Reset()
	{
		gameUIParent.SetActive(false);
		tutorialUIParent.SetActive(false);
		pauseUIParent.SetActive(false);
		goalsUIParent.SetActive(false);
		powerUpUIParent.SetActive(false);
	}

	// Update is called once per frame
	void Update()
	{
		// The int cast truncates the score, and N0 adds group separators, so 12345.9 shows as
		// "12,345" in an English culture.
		score.text = ((int)gameController.Score).ToString("N0");
	}

	public void ChangeStateWaitingForStart()
	{
		gameUIParent.SetActive(true);
		tutorialUIParent.SetActive(false);
		waveNumber.gameObject.SetActive(false);
		goalsUIParent.SetActive(true);
		powerUpUIParent.SetActive(false);
	}

	public void ChangeStateRunning()
	{
		gameUIParent.SetActive(true);
		// Fades out only a label that is showing, since a hidden label has nothing to fade.
		if (waveNumber.gameObject.activeInHierarchy)
		{
			// The label is deactivated in the completion callback so the half-second fade stays
			// visible before it disappears.
			waveNumber.DOFade(0f, 0.5f).OnComplete(DisableWaveNumber);
		}
		pauseUIParent.SetActive(false);
		goalsUIParent.SetActive(false);
		powerUpUIParent.SetActive(false);
	}

	void DisableWaveNumber()
	{
		waveNumber.gameObject.SetActive(false);
	}

	public void ChangeStatePaused()
	{
		gameUIParent.SetActive(false);
		pauseUIParent.SetActive(true);
	}

	public void ChangeStateWaveIntro()
	{
		waveNumber.text = "Wave " + gameController.waveNumber;
		waveNumber.gameObject.SetActive(true);
		// Alpha is set to zero first so the label always fades in from transparent, even if a
		// previous fade left it opaque.
		var color = waveNumber.color;
		color.a = 0f;
		waveNumber.color = color;
		waveNumber.DOFade(1f, 0.5f);
	}

	public void ChangeStateTutorial()
	{
		gameUIParent.SetActive(false);
		tutorialUIParent.SetActive(true);
	}

	public void StartPowerUp(float time, Color color, Sprite sprite)
	{
		powerUpUIParent.SetActive(true);
		// Setup runs before StartAnimation so the bar already has its colour and sprite when the
		// timed animation begins.
		PowerUpUIBar bar = powerUpUIParent.GetComponent<PowerUpUIBar>();
		bar.Setup(color, sprite);
		bar.StartAnimation(time);
	}

	public void EndPowerUp()
	{
		powerUpUIParent.SetActive(false);
	}

}
