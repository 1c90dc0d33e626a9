/*
 * Drives the title screen: which zone panel shows, the side screens the camera pans to, and the
 * hand-off to and from a game. Start subscribes to level, purchase and reset events, shows the
 * zone panel matching the player's unlocked zone and hides the side screens. Button handlers tween
 * the camera along x for the menu, store and get-more-orbs screens, and move the follow target for
 * the game and game-over views. Coroutines started by name hide screens a second later unless a
 * handler stops them first. Zone arrows slide panels sideways and set the background theme, and
 * OnGameOver chooses between the game-over window and a return to the title.
 */
using System.Collections;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Purchasing;
using UnityStandardAssets._2D;

public class ZoneSelect : Singleton<ZoneSelect>
{
    #region MEMBER VARS (PUBLIC)

    /// <summary>
    /// Once enabled, the camera follow tracks this transform; StartGame, OnGameOver and
    /// ReturnFromGameOver move it rather than tweening the camera.
    /// </summary>
    public Transform cameraTarget;
    public CanvasGroup zoneSelectCanvasGroup;

    public GameObject menuScreen;
    public GameObject storeScreen;
    public GameObject getMoreOrbsScreen;
    public GameObject game;
    public GameObject gameUIController;
    public GameObject gameOver;

    // Menu window data
    public Text levelNumber;
    public Text rank;
    public Text fragmentCount;

    //---

    // Zones
    public GameObject origins;
    public GameObject zoneOne;
    public GameObject zoneTwo;
    public GameObject zoneThree;
    public GameObject zoneFour;

    #endregion

	//======================================================

    #region MEMBER VARS (PRIVATE)

    private float moveDuration = 0.5f;
    /// <summary>
    /// moveDuration above times every camera and panel tween and the wait in MoveZones, so the old
    /// zone is hidden only once its slide ends. fadeInTime is the panel fade on enable.
    /// </summary>
    private float fadeInTime = 1.0f;

    // Camera positions
    private Vector3 titlePosition = Vector3.zero;
    /// <summary>
    /// Only the x of the menu, store and get-more-orbs positions is used, through DOLocalMoveX. The
    /// two positions at y -40 are whole target positions for the follow camera.
    /// </summary>
    private Vector3 menuPosition = new Vector3(-60.0f, 0.0f, 0.0f);
    private Vector3 storePosition = new Vector3(60.0f, 0.0f, 0.0f);
    private Vector3 getMoreOrbsPosition = new Vector3(120.0f, 0.0f, 0.0f);
    private Vector3 gamePosition = new Vector3(0.0f, -40.0f, 0.0f); // account for zone offset
    private Vector3 gameOverPosition = new Vector3(-60.0f, -40.0f, 0.0f); // account for zone offset

    #endregion

    //======================================================

    protected ZoneSelect(){}

    //======================================================

    #region ACCESSOR FUNCTIONS

    public ZoneID CurrentZone()
    {
        // Returns the first active zone, checking one to four in order. Origins is not checked, so
        // with only origins shown, or no zone active, ZoneOne is returned.
        if(zoneOne.gameObject.activeInHierarchy)
        {
            return ZoneID.ZoneOne;
        }
        else if(zoneTwo.gameObject.activeInHierarchy)
        {
            return ZoneID.ZoneTwo;
        }
        else if(zoneThree.gameObject.activeInHierarchy)
        {
            return ZoneID.ZoneThree;
        }
        else if(zoneFour.gameObject.activeInHierarchy)
        {
            return ZoneID.ZoneFour;
        }
        else
        {
            return ZoneID.ZoneOne; // shouldn't get here
        }
    }

    #endregion

    //======================================================

    #region MEMBER VARS (DELEGATES)
    
    public delegate void SimpleDelegate();

    /// <summary>
    /// Raised at the start of MoveZones and again once the slide time has passed, before the old
    /// zone is deactivated.
    /// </summary>
    public static event SimpleDelegate OnMoveStart;
	public static event SimpleDelegate OnMoveComplete;

    #endregion

    //======================================================

    #region MONOBEHAVIOUR FUNCTIONS

    private void Start()
    {
        // These subscriptions are never removed.
        Player.OnLevelChanged += UpdateTopBar;
        // Every purchase and level change refreshes the top bar through the same handler.
        RealMoneyStore.OnPurchaseCompleted += UpdateTopBar;
        Store.OnPurchaseCompleted += UpdateTopBar;

        SettingsWindow.OnResetGame += UpdateTopBar;
        // Added after UpdateTopBar, so on reset the top bar is refreshed before the zones return
        // to origins.
        SettingsWindow.OnResetGame += ResetZonesPositions;

        // Disable original camera follow
        Camera.main.GetComponent<Camera2DFollow>().enabled = false;

        UpdateTopBar();

        menuScreen.SetActive(false);
        storeScreen.SetActive(false);
        gameOver.SetActive(false);
		getMoreOrbsScreen.SetActive(false);

        ZoneID unlockedZone = Singleton<Player>.Instance.UnlockedZone;

        // All five panels go off first, so only the one matching the unlocked zone is shown. An
        // unlocked zone outside these five cases leaves all of them off.
        origins.SetActive(false);
        zoneOne.SetActive(false);
        zoneTwo.SetActive(false);
        zoneThree.SetActive(false);
        zoneFour.SetActive(false);

        switch(unlockedZone)
        {
            case ZoneID.Tutorial:
                origins.SetActive(true);
                break;
            case ZoneID.ZoneOne:
                zoneOne.SetActive(true);
                break;
            case ZoneID.ZoneTwo:
                zoneTwo.SetActive(true);
                break;
            case ZoneID.ZoneThree:
                zoneThree.SetActive(true);
                break;
            case ZoneID.ZoneFour:
                zoneFour.SetActive(true);
                break;
        }
    }

    private void OnEnable()
    {
        // Set canvas Group alpha to 0, then fade in
        zoneSelectCanvasGroup.alpha = 0.0f;

        // Runs on every enable, taking fadeInTime, 1 s.
        zoneSelectCanvasGroup.DOFade(1.0f, fadeInTime);
    }

    #endregion

    //======================================================

    #region HELPER FUNCTIONS

    private void ResetZonesPositions()
    {
        // Shows origins centred at anchored position zero and hides all four zones.
        origins.SetActive(true);
        zoneOne.SetActive(false);
        zoneTwo.SetActive(false);
        zoneThree.SetActive(false);
        zoneFour.SetActive(false);

        origins.GetComponent<RectTransform>().anchoredPosition = Vector2.zero;
    }

    #endregion

    //======================================================

    #region BUTTON ONCLICK FUNCTIONS

    public void OnGameCenterButtonPressed()
    {
        Singleton<AudioManager>.Instance.Play("UI Alternate Click");
        Singleton<GameCenter>.Instance.ShowLeaderboard();
    }

    public void OnAchievementsButtonPressed()
    {
        Singleton<AudioManager>.Instance.Play("UI Alternate Click");
        Singleton<GameCenter>.Instance.ShowAchievements();
    }

    public void OnMenuButtonPressed()
    {
        // Tweens only the camera's x over 0.5 s with OutQuad, leaving y as it is.
        Camera.main.transform.DOLocalMoveX(menuPosition.x, moveDuration).SetEase(Ease.OutQuad);

        Camera.main.GetComponent<Camera2DFollow>().enabled = false;
        
        // This cancels a pending delayed deactivation, so a screen opened within a second of
        // leaving is not hidden; a zone slide goes on.
        StopCoroutine("DeactivateMenu");
        StopCoroutine("DeactivateMenuAndGame");
        
        menuScreen.SetActive(true);

        Singleton<AudioManager>.Instance.Play("UI Button Click");
    }

    public void OnStoreButtonPressed()
    {
        // Cancels a pending DeactivateMenu so the store stays visible when opened within a second
        // of returning.
        Camera.main.transform.DOLocalMoveX(storePosition.x, moveDuration).SetEase(Ease.OutQuad);

        Camera.main.GetComponent<Camera2DFollow>().enabled = false;
        
        StopCoroutine("DeactivateMenu");
        
        storeScreen.SetActive(true);
       
	    Singleton<AudioManager>.Instance.Play("UI Button Click");
    }
	
	public void OnGetMoreOrbsButtonPressed()
	{
		Camera.main.transform.DOLocalMoveX(getMoreOrbsPosition.x, moveDuration).SetEase(Ease.OutQuad);
		
		Camera.main.GetComponent<Camera2DFollow>().enabled = false;
		
		StopCoroutine("DeactivateMenu");
		
		getMoreOrbsScreen.SetActive(true);
		
		Singleton<AudioManager>.Instance.Play("UI Button Click");
	}
    
    public void ReturnFromMenu()
    {
        // The one-second delay in DeactivateMenu is longer than the 0.5 s camera slide, so the
        // side screens are hidden only after the slide has finished.
        Camera.main.transform.DOLocalMoveX(titlePosition.x, moveDuration).SetEase(Ease.OutQuad);

        Singleton<AudioManager>.Instance.Play("UI Alternate Click");

        // Started by name so the open handlers can stop it by name; all three side screens close
        // after the camera returns.
        StartCoroutine("DeactivateMenu");
    }
    
    private IEnumerator DeactivateMenu()
    {
        yield return new WaitForSeconds(1.0f);

        menuScreen.SetActive(false);
        storeScreen.SetActive(false);
        getMoreOrbsScreen.SetActive(false);
    }
    
    //-----

    public void ReturnFromGameOver()
    {
        // Moves the follow target to the title position rather than tweening the camera; the
        // game-over window is hidden one second later.
        Singleton<EveryplayHelper>.Instance.MoveFacecamForTitle();
        Singleton<AudioManager>.Instance.OnReturnToTitlescreen();
        cameraTarget.position = titlePosition;

        StartCoroutine("DeactivateGameOver");
    }

    private IEnumerator DeactivateGameOver()
    {
        yield return new WaitForSeconds(1.0f);

        gameOver.SetActive(false);
    }

    //-

    public void CleanUpGame()
    {
        // Guarded by activeInHierarchy, so a call after the game is hidden deletes nothing.
        // StartGame and DeactivateMenuAndGame both call it and rely on this.
        if(game.activeInHierarchy)
        {
            Singleton<OrbController>.Instance.DeleteOrbs();
            Singleton<PickupSpawner>.Instance.DeleteAllPickups();

            game.SetActive(false);
        }
    }

    /// <summary>
    /// Slides the new zone in from one side while the current one leaves the other way. With
    /// movingLeft and a 1000-wide panel, the new zone starts at x = 1000 and the current one heads
    /// for -1000, both over moveDuration. The new zone is activated before it is positioned, and
    /// the current one is disabled only after the wait.
    /// </summary>
    private IEnumerator MoveZones(GameObject currentZone, GameObject newZone, bool movingLeft)
    {
		if(OnMoveStart != null)
		{
			OnMoveStart();
		}
		
		Singleton<AudioManager>.Instance.Play("UI Zone Button Click");

        RectTransform currentZoneRect = currentZone.GetComponent<RectTransform>();
        RectTransform newZoneRect = newZone.GetComponent<RectTransform>();

        newZone.SetActive(true);

        Ease easeType = Ease.OutQuad;

        if(movingLeft)
        {
            newZoneRect.anchoredPosition = new Vector2(newZoneRect.rect.width, newZoneRect.anchoredPosition.y);
            currentZoneRect.DOLocalMoveX(-currentZoneRect.rect.width, moveDuration).SetEase(easeType);
        }
        else
        {
            newZoneRect.anchoredPosition = new Vector2(-newZoneRect.rect.width, newZoneRect.anchoredPosition.y);
            currentZoneRect.DOLocalMoveX(currentZoneRect.rect.width, moveDuration).SetEase(easeType);
        }

        newZoneRect.DOLocalMoveX(0.0f, moveDuration).SetEase(easeType);

        yield return new WaitForSeconds(moveDuration);

		if(OnMoveComplete != null)
		{
			OnMoveComplete();
		}
		
        currentZone.SetActive(false);
    }

    // First tutorial goes left to origins
    public void OnZoneLeftButtonPressed(int zoneID)
    {
        // Each zone gets the same theme whichever way it is entered: origins and zone one Square,
        // zone two Star, zone three Triangle, zone four Torus. Any id other than 1 to 3 acts like
        // 4.
        GameObject currentZone, previousZone;
        Theme previousTheme;

        switch(zoneID) // zone before it is the previous zone, but theme is set at the end of that zone
        {         
            case 1:
                currentZone = zoneOne;
                previousZone = origins;
                previousTheme = Theme.Square;
                break;
            case 2:
                currentZone = zoneTwo;
                previousZone = zoneOne;
                previousTheme = Theme.Square;
                break;
            case 3:
                currentZone = zoneThree;
                previousZone = zoneTwo;
                previousTheme = Theme.Star;
                break;
            case 4:
            default:
                currentZone = zoneFour;
                previousZone = zoneThree;
                previousTheme = Theme.Triangle;
                break;
        }

        // The theme changes before the slide starts.
        Singleton<Background>.Instance.ChangeTheme(previousTheme);

        StartCoroutine(MoveZones(currentZone, previousZone, false));
    }

    // Don't go right to zone five beacause that doesn't exist.
    public void OnZoneRightButtonPressed(int zoneID)
    {
        // Ids 0 to 2 map to their next zone; any other id acts like 3, sliding zone three out for
        // zone four.
        GameObject currentZone, nextZone;
        Theme nextTheme;

        switch(zoneID)
        {
            case 0:
                currentZone = origins;
                nextZone = zoneOne;
                nextTheme = Theme.Square;
                break;
            case 1:
                currentZone = zoneOne;
                nextZone = zoneTwo;
                nextTheme = Theme.Star;
                break;
            case 2:
                currentZone = zoneTwo;
                nextZone = zoneThree;
                nextTheme = Theme.Triangle;
                break;
            case 3:
            default:
                currentZone = zoneThree;
                nextZone = zoneFour;
                nextTheme = Theme.Torus;
                break;

        }

        Singleton<Background>.Instance.ChangeTheme(nextTheme);

        StartCoroutine(MoveZones(currentZone, nextZone, true));
    }

    public void OnZoneStartButtonPressed(int zoneID)
    {
        Singleton<AudioManager>.Instance.Play("UI Zone Start Click");
        // The int from the button is cast straight to ZoneID, so button ids must match that enum's
        // values.
        StartGame((ZoneID)zoneID);
    }

    public void StartGame(ZoneID zoneID)
    {
        Singleton<EveryplayHelper>.Instance.MoveFacecamForInGame();

        cameraTarget.position = gamePosition;

        Camera.main.GetComponent<Camera2DFollow>().enabled = true;

        // Stops a pending delayed deactivation so it does not clean up the game that is about to
        // start.
        StopCoroutine("DeactivateMenuAndGame");

        // Clears orbs and pickups from a game that is still active before the game object is
        // turned back on.
        CleanUpGame();
        game.SetActive(true);
        gameUIController.SetActive(true);

        // Called last, once the game and its UI are active.
        Singleton<GameController>.Instance.On(zoneID);

    }

    public void ContinueGame(ZoneID zoneID, int score, int waveNumber)
    {
        // Written before StartGame, so the controller already holds them when On runs.
        Singleton<GameController>.Instance.Score = score;
        Singleton<GameController>.Instance.waveNumber = waveNumber;

        StartGame(zoneID);
    }

    public void OnGameOver(int score, bool isHighScore, ZoneID zoneID, int waveNumber, bool showGameOver)
    {
        // The game-over window shows if a goal was completed this game or the caller asks for it;
        // otherwise play returns to the title. For example, no completed goal with showGameOver
        // false takes the title branch.
        bool goalCompleted = Singleton<Goals>.Instance.HaveGoalsBeenCompletedThisGame();

        if(goalCompleted || showGameOver)
        {
            cameraTarget.position = gameOverPosition;

            gameOver.SetActive(true);
            gameOver.GetComponent<GameOverWindow>().Setup(score, isHighScore, zoneID, waveNumber, goalCompleted, showGameOver);
            Singleton<AudioManager>.Instance.OnGameOver();
        }
        else
        {
            // exits out to origins because player doesn't want to try continue
            GameOverWindow.continuesUsed = 0;
            GameOverWindow.videoWatched = false;

            cameraTarget.position = titlePosition;
            Singleton<AudioManager>.Instance.OnReturnToTitlescreen();
            Singleton<EveryplayHelper>.Instance.MoveFacecamForTitle();

            if(zoneID == ZoneID.Tutorial)
            {
                // After a tutorial game the title shows zone one at local x 0 instead of origins,
                // keeping its y and z.
                origins.SetActive(false);
                zoneOne.SetActive(true);
                zoneOne.transform.localPosition = new Vector3(0.0f, zoneOne.transform.localPosition.y, zoneOne.transform.localPosition.z);
            }
        }

        // Runs in both branches, so the level, rank and fragment count reflect the finished game.
        UpdateTopBar();

        // Started by name so that StartGame can stop it by name if a new game begins within the
        // second.
        StartCoroutine("DeactivateMenuAndGame");
    }

    /// <summary>
    /// One second later it hides the menu screen and calls CleanUpGame, removing the finished
    /// game's orbs and pickups.
    /// </summary>
    private IEnumerator DeactivateMenuAndGame()
    {
        yield return new WaitForSeconds(1.0f);

        menuScreen.SetActive(false);
        CleanUpGame();
    }

    public void UpdateTopBar()
    {
        levelNumber.text = Singleton<Player>.Instance.Level.ToString();
        rank.text = Singleton<Player>.Instance.GetRank();
        // N0 adds group separators, so 1234567 fragments show as "1,234,567" under an English
        // culture.
        fragmentCount.text = Singleton<Player>.Instance.OrbFragments.ToString("N0");
    }

    #endregion
}
