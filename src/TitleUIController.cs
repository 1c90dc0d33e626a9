/*
 * Drives the title screen: it places the camera target at the title or game position, shows the
 * player's level and rank, and starts or tears down the game objects. Returning to the title moves
 * the camera first, then hides the menu and cleans up the game one second later through a
 * coroutine.
 */
using System.Collections;
using UnityEngine.UI;
using UnityEngine;

public class TitleUIController : Singleton<TitleUIController>
{
    protected TitleUIController() { } // guarantee this will be always a singleton only - can't use the constructor!
    public GameObject localHighScorePanel;
    public Text localHighScore;
    public Transform cameraTarget;
    public Text levelNumber;
    public Text rank;
    public GameObject game;
    public GameObject gameUIController;
    public CanvasGroup mainGroup;
    public CanvasGroup buttonGroup;
    public AudioSource buttonClick;
    public GameObject menuScreen;


    private Vector3 titlePosition = Vector3.zero;
    private Vector3 gamePosition = new Vector3(0, -40, 0);

    private void Start()
    {
        cameraTarget.position = titlePosition;
        UpdateRank();
        game.SetActive(false);
        menuScreen.SetActive(false);
    }

    private void UpdateRank()
    {
        levelNumber.text = Singleton<Player>.Instance.Level.ToString();
        rank.text = Singleton<Player>.Instance.GetRank();
    }

    public void ReturnCamera()
    {
        cameraTarget.position = titlePosition;
        UpdateRank();
        StartCoroutine("DeactivateMenuAndGame");
    }

    private IEnumerator DeactivateMenuAndGame()
    {
        // The menu and game stay active for this second after the camera target has moved back.
        yield return new WaitForSeconds(1.0f);
        menuScreen.SetActive(false);
        CleanUpGame();
    }

    public void CleanUpGame()
    {
        if (game.activeInHierarchy)
        {
            Singleton<OrbController>.Instance.DeleteOrbs();
            Singleton<PickupSpawner>.Instance.DeleteAllPickups();
            game.SetActive(false);
        }
    }

    public void OnNoAdsButtonPressed()
    {
        Singleton<RealMoneyStore>.Instance.OnNoAdsButtonPressed();
    }

    public void OnStartButtonPressed()
    {
        cameraTarget.position = gamePosition;

        // Stops a pending DeactivateMenuAndGame, which would otherwise deactivate the game just
        // started; it was started by name, and StopAllCoroutines covers it.
        StopAllCoroutines();
        CleanUpGame();
        game.SetActive(true);

        gameUIController.SetActive(true);
        Singleton<GameController>.Instance.On(ZoneID.ZoneOne);
    }
}
