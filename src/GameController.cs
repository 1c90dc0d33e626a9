/*
 * Runs one play session as a singleton. On chooses tutorial or normal play, and ChangeState drives
 * the UI, spawners and pausing for each state. Coroutines then sequence the game start, the end of
 * each wave and the game over. Score rises every frame during Running and WaveIntro at a rate that
 * doubles each wave, plus pickup values that double the same way; collecting pickupsNeeded pickups
 * starts WaveCompleted, which advances the wave and its colours. A crash or the home button sets
 * GameOver, which makes ChangeState ignore every state but Off, and EndGame then records
 * statistics and the high score, restores the camera, hands the result to ZoneSelect and calls
 * Reset.
 */
using System.Collections;
using DG.Tweening;
using UnityEngine;
using UnityStandardAssets._2D;
using VoxelBusters.NativePlugins;

public class GameController : Singleton<GameController>
{
    // CONSTANTS
    private float maxScore = 10000000000;

    // VARIABLES
    private float score;
    /// <summary>
    /// Best all-time score for the current zone, read in On; zero means the zone has no recorded
    /// score yet.
    /// </summary>
    private float highScore;
    /// <summary>
    /// Set the first time the score passes highScore in a game, so the notification plays once per
    /// game; it starts true when highScore is zero.
    /// </summary>
    private bool beatHighScore = false;
    /// <summary>
    /// Recomputed by UpdatePointsPerSecond at game start and after each wave; set to zero for the
    /// tutorial.
    /// </summary>
    private float pointsPerSecond;
    private float basePointsPerSecond = 100f;
    /// <summary>
    /// Growth factor per wave for both the passive rate and pickup value: wave 1 gives 100 points
    /// per second and 1000 per pickup, while wave 4 gives 800 and 8000.
    /// </summary>
    private float pointsModifierPerWave = 2f;
    private float basePickupValue = 1000f;
    /// <summary>
    /// Starts at 1 and is raised only by WaveCompleted outside the tutorial; Reset puts it back to
    /// 1.
    /// </summary>
    [HideInInspector]
    public int waveNumber = 1;
    private ZoneID zoneID;
    /// <summary>
    /// Indexed by (waveNumber - 1) modulo 5, so wave 6 returns to blue; waveMinorColours is read
    /// with the same index for the wall particles.
    /// </summary>
    private Color[] waveMainColours = new Color[]
    {
        Color.blue,
        Color.magenta,
        Color.yellow,
        Color.cyan,
        Color.red
    };
    private Color[] waveMinorColours = new Color[]
    {
        new Color(0f, 0f, 0.5f, 0.5f),
        new Color(1f, 0f, 0.5f, 0.5f),
        new Color(1f, 0.5f, 0f, 0.5f),
        new Color(0f, 0.5f, 0.5f, 0.5f),
        new Color(0.5f, 0f, 0f, 0.5f)
    };
    public ParticleSystem[] wallPSs;
    /// <summary>
    /// timeBeforePreSpawn and then timeToSpawn pass before the orb's input is enabled, two seconds
    /// in all.
    /// </summary>
    private float timeToSpawn = 1f;
    private float timeBeforePreSpawn = 1f;
    /// <summary>
    /// Used in full for the pause after a wave's blast, and minus one second for the intro before
    /// Running.
    /// </summary>
    private float timeBetweenWaves = 3f;
    private int pickupsCollected = 0;
    /// <summary>
    /// Number of pickups that completes a wave; the collected count is clamped to this value.
    /// </summary>
    private int pickupsNeeded = 5;
    [HideInInspector]
    public GameState gameState = GameState.WaitingToStart;
    /// <summary>
    /// Total delay from a crash to the results: one second, then the remaining two seconds, which
    /// are passed to the audio manager.
    /// </summary>
    private float timeBeforeGameOver = 3f;
    public Transform gameParent;
    public Camera2DFollow cameraFollow;
    public Background background;
    public GameObject tutorialParent;
    public GameObject endWaveCharge, endWaveBlast;
    private VectorGrid vectorGrid;
    /// <summary>
    /// Accumulated in Update during Running and WaveIntro; truncated to whole seconds for the
    /// statistics in EndGame.
    /// </summary>
    private float timeAlive = 0f;

    // PROPERTIES
    public float Score
    {
        get { return score; }
        set { score = value;}
    }

    // FUNCTIONS
    public float CalculatePickupValue()
    {
        // Example: on wave 3 a pickup is worth 1000 * 2^2 = 4000.
        return basePickupValue * Mathf.Pow(pointsModifierPerWave, waveNumber - 1);
    }

    public ZoneID ZoneID
    {
        get { return zoneID; }
    }

    public int PickupsCollected
    {
        get { return pickupsCollected; }
    }  

    public int PickupsNeeded
    {
        get { return pickupsNeeded; }
    }  

    public Color GetCurrentGameColour()
    {
        return waveMainColours[(waveNumber - 1) % waveMainColours.Length];
    }

    private void Start()
    {
        Application.targetFrameRate = 60;
        vectorGrid = GameObject.Find("Vector Grid").GetComponent<VectorGrid>();
        // Off has no case in ChangeState, so this call only stores the state.
        ChangeState(GameState.Off);

        tutorialParent.SetActive(false);
    }

    IEnumerator TurnOffZoneSelect()
    {
        // Delay is because the game needs to fade in anyway
        yield return new WaitForSeconds(1);
        ZoneSelect.Instance.gameObject.SetActive(false);
    }

    /// <summary>
    /// Entry point from zone selection. Audio, the story spawner and the UI are prepared before the
    /// state change, which starts the matching start-up coroutine.
    /// </summary>
    public void On(ZoneID zoneID)
    {
        this.zoneID = zoneID;

        AudioManager.Instance.OnGameStart();
        EnemySpawner.Instance.InitializeStorySpawn(zoneID);

        GameUIController.Instance.Reset();
        CameraController.Instance.BloomOff();

        if (zoneID == ZoneID.Tutorial)
        {
            ChangeState(GameState.Tutorial);    
        }
        else
        {
            ChangeState(GameState.On);
            highScore = Player.Instance.GetHighScore(zoneID, ScoreType.Alltime);
            beatHighScore = false;      

            // With no recorded score, any score counts as new, so the flag starts set and the "New
            // Highscore!" notification never fires in a zone's first game.
            if (highScore == 0)
            {
                beatHighScore = true;
            }

            EveryplayHelper.Instance.StartRecording();
        }

        // Started after ChangeState, because the state change calls StopAllCoroutines, which would
        // otherwise cancel this coroutine.
        StartCoroutine(TurnOffZoneSelect());
    }

    /// <summary>
    /// Forces wave-1 colours and turns off passive scoring, spawns the orb after the same
    /// two-second delay as a normal game, then hands control to the tutorial controller.
    /// </summary>
    IEnumerator StartTutorial()
    {
        SetWorldColour(1);
        pointsPerSecond = 0;
        EnemySpawner.Instance.Setup(0, true);
        vectorGrid.Reset();

        yield return new WaitForSeconds(timeBeforePreSpawn);
        OrbController.Instance.Reset(false, Vector2.zero, Vector2.zero);
        yield return new WaitForSeconds(timeToSpawn);
        vectorGrid.AddGridForce(Vector3.zero, 2f, 6f, Color.green, true);
        SetupCamera();
        GameUIController.Instance.ChangeStateTutorial();
        TutorialController.Instance.ChangeState(TutorialState.Start);
    }

    /// <summary>
    /// Keeps the follow camera within 2.5 units horizontally and 1.5 units above and below
    /// gameParent; EndGame replaces these settings with menu ones.
    /// </summary>
    private void SetupCamera()
    {
        cameraFollow.target = GameObject.Find("Camera Follow Point").transform;
        cameraFollow.damping = 1;
        cameraFollow.lookAheadFactor = 3;
        cameraFollow.lookAheadReturnSpeed = 0.5f;
        cameraFollow.lookAheadMoveThreshold = 0.1f;
        cameraFollow.maxXAndY = new Vector2(2.5f, gameParent.position.y + 1.5f);
        cameraFollow.minXAndY = new Vector2(-2.5f, gameParent.position.y - 1.5f);
    }

    /// <summary>
    /// Started by name from ChangeState with spawnOrbs true. It configures the wave and statistics,
    /// spawns the orb, then moves through WaveIntro to Running.
    /// </summary>
    IEnumerator StartGame(bool spawnOrbs = true)
    {
        SetWorldColour(waveNumber);
        UpdatePointsPerSecond();
        EnemySpawner.Instance.Setup(waveNumber, false);
        timeAlive = 0;

        Statistics.Instance.ResetInternalStats();

        // Raises FurthestWave to 1 in the very first game, so reaching wave 1 is recorded.
        if (Statistics.Instance.GetStatistic(Statistic.FurthestWave) == 0)
        {
            Statistics.Instance.SetStatistic(Statistic.FurthestWave, 1);
        }

        Statistics.Instance.AddToStatistic(Statistic.GamesPlayed, 1);

        if (spawnOrbs)
        {
            vectorGrid.Reset();
            yield return new WaitForSeconds(timeBeforePreSpawn);
            OrbController.Instance.Reset(false, Vector2.zero, Vector2.zero);
            yield return new WaitForSeconds(timeToSpawn);
            OrbController.Instance.EnableInput();
            vectorGrid.AddGridForce(Vector3.zero, 2f, 6f, Color.green, true);
        }

        ChangeState(GameState.WaveIntro);
        EnemySpawner.Instance.EnableSpawning(true);
        PickupSpawner.Instance.EnableChargeSpawning(false);
        PowerUpController.Instance.StartSpawning();
        SetupCamera();
        // Started by name so that EndGame can stop it with StopCoroutine(string), which only stops
        // coroutines started this way.
        StartCoroutine("UpdateTimeAliveThisGame");
        // WaveIntro lasts timeBetweenWaves - 1, which is 2 seconds, before Running.
        yield return new WaitForSeconds(timeBetweenWaves - 1);

        ChangeState(GameState.Running);
    }

	public void Pause()
    {
        AudioManager.Instance.Play("UI Zone Button Click", 1, 1);
        AudioManager.Instance.OnGamePaused();
        ChangeState(GameState.Paused);
    }

    /// <summary>
    /// Sets gameState directly rather than through ChangeState, so play resumes into Running
    /// whatever state came before the pause, and the Running UI call is made here instead. A time
    /// scale of 1 restarts the WaitForSeconds delays that the pause froze.
    /// </summary>
    public void UnPause()
    {
        AudioManager.Instance.OnGameUnPaused();
        Time.timeScale = 1;
        gameState = GameState.Running;
        OrbController.Instance.EnableInput();
        vectorGrid.UnPause();
        CameraController.Instance.UnBlur();
        GameUIController.Instance.ChangeStateRunning();
    }

    public void TutorialCompleted()
    {
        ChangeState(GameState.TutorialEnded);
    }

    /// <summary>
    /// Once gameState is GameOver, calls for any state other than Off are ignored. For every
    /// accepted state the value is stored before the switch runs, and states without a case are
    /// only stored.
    /// </summary>
    private void ChangeState(GameState gameState)
    {
        if (this.gameState != GameState.GameOver || gameState == GameState.Off)
        {
            this.gameState = gameState;

            switch (gameState)
            {
                case GameState.TutorialEnded:
                    tutorialParent.SetActive(false);
                    GameUIController.Instance.ChangeStateWaitingForStart();
                    // Completing the tutorial unlocks the first zone only if the tutorial is still
                    // the furthest unlocked zone.
                    if (Player.Instance.UnlockedZone == ZoneID.Tutorial)
                    {
                        Player.Instance.UnlockedZone = ZoneID.ZoneOne;
                    }
                    // Static event with no subscribers is null, hence the check.
                    if (OnTutorialCompleted != null)
                    {
                        OnTutorialCompleted();
                    }
                    StopAllCoroutines();
                    // Ends at once (endNow true) and skips the game-over screen (showGameOver
                    // false).
                    StartCoroutine(EndGame(true, false));
                    break;
                case GameState.Tutorial:
                    tutorialParent.SetActive(true);
                    StopAllCoroutines();
                    StartCoroutine("StartTutorial");
                    break;
                case GameState.On:
                    tutorialParent.SetActive(false);
                    // This nested call replaces gameState, so after the outer call it reads
                    // WaitingToStart, not On.
                    ChangeState(GameState.WaitingToStart);
                    StopAllCoroutines();
                    // The string overload passes true as spawnOrbs.
                    StartCoroutine("StartGame", true);
                    break;
                case GameState.WaitingToStart:
                    GameUIController.Instance.ChangeStateWaitingForStart();
                    PickupSpawner.Instance.DisableSpawning();
                    break;
                case GameState.WaveIntro:
                    GameUIController.Instance.ChangeStateWaveIntro();
                    PickupSpawner.Instance.DisableSpawning();
                    PowerUpController.Instance.StopSpawning();
                    break;
                case GameState.Running:
                    GameUIController.Instance.ChangeStateRunning();
                    break;
                case GameState.Paused:
                    // A zero time scale freezes the WaitForSeconds delays in every running
                    // coroutine until UnPause.
                    Time.timeScale = 0f;
                    OrbController.Instance.DisableInput();
                    vectorGrid.Pause();
                    CameraController.Instance.Blur();
                    GameUIController.Instance.ChangeStatePaused();
                    break;
            }
        }
    }

    /// <summary>
    /// The pickup's value uses the current wave, so it is computed before WaveCompleted can raise
    /// waveNumber.
    /// </summary>
    public void PickupCollected()
    {
        Statistics.Instance.AddToStatistic(Statistic.PickupsCollected, 1);
        Statistics.Instance.AddToStatistic(Statistic.PickupsCollectedThisGame, 1);
        AddToScore(CalculatePickupValue());
        PickupUIBar.Instance.PickupCollected();
        // Clamped so the counter never exceeds pickupsNeeded, even if pickups arrive during the
        // end-of-wave sequence; only the pickup that reaches it completes the wave.
        bool waveAlreadyCompleted = pickupsCollected >= pickupsNeeded;
        pickupsCollected = Mathf.Min(pickupsCollected + 1, pickupsNeeded);

        if (pickupsCollected >= pickupsNeeded && !waveAlreadyCompleted)
        {
            StartCoroutine("WaveCompleted");
        }
    }

    /// <summary>
    /// Lets the tutorial start the end-of-wave sequence directly; with zoneID set to Tutorial, that
    /// sequence leaves the wave, pickups and state unchanged.
    /// </summary>
    public void TutorialShockwaveStart()
    {
        StartCoroutine("WaveCompleted");
    }

    /// <summary>
    /// Plays a 2-second charge with enemies frozen, then a blast. Outside the tutorial it then
    /// clears the board, advances the wave, waits timeBetweenWaves, runs the 2-second WaveIntro
    /// after 1 more second, and returns to Running.
    /// </summary>
    IEnumerator WaveCompleted()
    {
        OrbController.Instance.EndOfWaveStarted();
        PowerUpController.Instance.ClearAllPowerUps();
        PowerUpController.Instance.StopSpawning();
        PowerUpController.Instance.KillPickup();

        GameObject chargePS = Instantiate(endWaveCharge, transform.position, Quaternion.identity);
        GameCameraEffectsController.Instance.StartWaveEndEffect();
        // Detaches the camera's follow point from the player and pins it at this controller's
        // position for the charge; it is re-enabled after the wait.
        GameObject.Find("Camera Follow Point").GetComponent<FollowPlayerCenter>().enabled = false;
        GameObject.Find("Camera Follow Point").transform.position = transform.position;
        cameraFollow.lookAheadFactor = 0;
        Enemies.Instance.StopAllEnemies();
        AudioManager.Instance.Play("End Wave Charge", 1, 1);
        AudioManager.Instance.OnEndWaveStarted();
        yield return new WaitForSeconds(2);
        AudioManager.Instance.OnEndWaveFinished();

        if (zoneID != ZoneID.Tutorial)
        {
            // Reset only after the charge, so during the charge the counter stays clamped at
            // pickupsNeeded and PickupCollected cannot start a second sequence.
            pickupsCollected = 0;
            PickupUIBar.Instance.Reset();
        }

        Destroy(chargePS);
        GameObject blastPS = Instantiate(endWaveBlast, transform.position, Quaternion.identity);
        OrbController.Instance.EndOfWaveCompleted();
        GameObject.Find("Camera Follow Point").GetComponent<FollowPlayerCenter>().enabled = true;
        cameraFollow.lookAheadFactor = 3;
        
        if (zoneID != ZoneID.Tutorial)
        {
            waveNumber++;

            Statistics.Instance.AddToStatistic(Statistic.WavesCompleted, 1);
            Statistics.Instance.AddToStatistic(Statistic.WavesCompletedThisGame, 1);

            // FurthestWave only ever increases. For example, finishing wave 4 makes waveNumber 5,
            // which is stored if the record is below 5.
            if (Statistics.Instance.GetStatistic(Statistic.FurthestWave) < waveNumber)
            {
                Statistics.Instance.SetStatistic(Statistic.FurthestWave, waveNumber);
            }

            EnemySpawner.Instance.DisableSpawning();
            PickupSpawner.Instance.DisableSpawning();
            Enemies.Instance.ExplodeAllEnemies(0f, 0.5f);

            // Leftover score pickups are removed through their own Die method, so the new wave
            // starts with none.
            GameObject[] pickups = GameObject.FindGameObjectsWithTag("Score Pickup");

            foreach (GameObject pickup in pickups)
            {
                pickup.GetComponent<ScorePickup>().Die();
            }

            UpdatePointsPerSecond();

            EnemySpawner.Instance.Setup(waveNumber, false);
            Color newColour = SetWorldColour(waveNumber);
            // A much stronger grid push than at game start (30 against 6), in the new wave's
            // colour.
            vectorGrid.AddGridForce(Vector3.zero, 2f, 30f, newColour, true);
        }

        AudioManager.Instance.Play("End Wave Explosion", 1, 1);
        yield return new WaitForSeconds(timeBetweenWaves);

        // In the tutorial the state is left as it is, and only the blast object is destroyed.
        if (zoneID != ZoneID.Tutorial)
        {
            ChangeState(GameState.WaveIntro);
            EnemySpawner.Instance.EnableSpawning(true);
            yield return new WaitForSeconds(1);
            PickupSpawner.Instance.EnableChargeSpawning(false);
            PowerUpController.Instance.ResumeSpawning();
            yield return new WaitForSeconds(timeBetweenWaves - 1);

            ChangeState(GameState.Running);
        }

        Destroy(blastPS);
    }

    private void UpdatePointsPerSecond()
    {
        // Example: wave 2 gives 100 * 2^1 = 200 points per second.
        pointsPerSecond = basePointsPerSecond * Mathf.Pow(pointsModifierPerWave, waveNumber - 1);
    }

    /// <summary>
    /// Takes the wave as a parameter, hiding the field, so StartTutorial can force wave-1 colours.
    /// Wave 8 gives index 2: yellow grid lines, half-transparent orange wall particles and a yellow
    /// background. The returned colour feeds the grid force in WaveCompleted.
    /// </summary>
    private Color SetWorldColour(int waveNumber)
    {
        Color colour = waveMainColours[(waveNumber - 1) % waveMainColours.Length];
        vectorGrid.m_ThickLineSpawnColor = colour;

        foreach (ParticleSystem ps in wallPSs)
        {
            ps.startColor = waveMinorColours[(waveNumber - 1) % waveMainColours.Length];
        }

        BackgroundColour backgroundColour;

        // Same index as the colour arrays; index 0 falls to the default case.
        switch ((waveNumber - 1) % waveMainColours.Length)
        {
            case 4:
                backgroundColour = BackgroundColour.Red;
                break;
            case 3:
                backgroundColour = BackgroundColour.Cyan;       
                break;
            case 2:
                backgroundColour = BackgroundColour.Yellow;
                break;
            case 1:
                backgroundColour = BackgroundColour.Magenta;
                break;
            default:
                backgroundColour = BackgroundColour.Blue;
                break;
        }

        background.ChangeColour(backgroundColour);
        return colour;
    }

    public delegate void SimpleDelegate();
    /// <summary>
    /// Raised from the TutorialEnded case of ChangeState.
    /// </summary>
    public static event SimpleDelegate OnTutorialCompleted;

    private void AddToScore(float amount)
    {
        // Clamped at maxScore. Only the first crossing of highScore in a game plays the
        // notification and sound.
        score = Mathf.Min(score + amount, maxScore);     

        if (beatHighScore == false && score > highScore)
        {
            NotificationManager.Instance.AddNotification("New Highscore!", Color.green);
            beatHighScore = true;
            AudioManager.Instance.Play("Level Completed", 1, 1);
        }
    }

    private void Update()
    {
        // Paused, GameOver and the tutorial states add neither score nor time alive.
        if (gameState == GameState.Running || gameState == GameState.WaveIntro)
        {
            AddToScore(pointsPerSecond * Time.deltaTime);
            timeAlive += Time.deltaTime;
        }
    }

    /// <summary>
    /// Sets GameOver directly, so ChangeState then accepts only Off. It stops every coroutine,
    /// including a wave sequence in progress, and ends immediately without the game-over screen.
    /// </summary>
    public void HomeButtonPressed()
    {
        gameState = GameState.GameOver;
        StopAllCoroutines();
        StartCoroutine(EndGame(true, false));
    }

    public void OnPlayerCrashed()
    {
        // Crashes in the tutorial or after GameOver are ignored, so several crashes end the game
        // only once.
        if (gameState != GameState.GameOver && gameState != GameState.Tutorial)
        {
            gameState = GameState.GameOver;
            StartCoroutine(EndGame(false));
        }
	}

    /// <summary>
    /// endNow skips the crash delay, and showGameOver is passed on to ZoneSelect. Statistics are
    /// recorded and input is disabled before any waiting.
    /// </summary>
    IEnumerator EndGame(bool endNow, bool showGameOver = true)
    {
        StopCoroutine("UpdateTimeAliveThisGame");
        PowerUpController.Instance.ClearAllPowerUps();
        PowerUpController.Instance.StopSpawning();
        PowerUpController.Instance.KillPickup();

        Statistics.Instance.AddToStatistic(Statistic.TotalTimeAlive, (int)timeAlive);

        if (Statistics.Instance.GetStatistic(Statistic.LongestTimeAlive) < (int)timeAlive)
        {
            Statistics.Instance.SetStatistic(Statistic.LongestTimeAlive, (int)timeAlive);
        }

        Statistics.Instance.ResetInternalStats();
        OrbController.Instance.DisableInput();

        // Waits 1 second, then gives the remaining timeBeforeGameOver - 1 = 2 seconds to the audio
        // manager and waits them out, 3 seconds in all.
        if (!endNow)
        {
            yield return new WaitForSeconds(1);
            AudioManager.Instance.OnPlayerCrashed(timeBeforeGameOver - 1);
            yield return new WaitForSeconds(timeBeforeGameOver - 1);
        }

        bool isHighscore = false;

        // The score is saved whenever beatHighScore is set, but isHighscore is true only when an
        // earlier score existed, so a zone's first game saves its score without announcing a new
        // high score.
        if (beatHighScore)
        {
            if (highScore != 0)
            {
                isHighscore = true;
            }

            Player.Instance.SetHighScore(zoneID, (int)score);
        }

        // Reverses SetupCamera: the camera follows the menu target with loose bounds of ±1000.
        cameraFollow.target = GameObject.Find("Camera Target").transform;
        cameraFollow.damping = 0.4f;
        cameraFollow.lookAheadFactor = 0.5f;
        cameraFollow.lookAheadReturnSpeed = 2;
        cameraFollow.lookAheadMoveThreshold = 0.1f;
        cameraFollow.maxXAndY = new Vector2(1000, 1000);
        cameraFollow.minXAndY = new Vector2(-1000, -1000);

        if (zoneID != ZoneID.Tutorial)
        {
            Ads.Instance.ShowSimpleAd();
        }

        ZoneSelect.Instance.gameObject.SetActive(true);
        ZoneSelect.Instance.OnGameOver((int)score, isHighscore, zoneID, waveNumber, showGameOver);
        // Reset switches to Off, the one state the GameOver lock accepts, and clears the wave,
        // score and pickups.
        Reset();
        pickupsCollected = 0;
        PickupUIBar.Instance.Reset();
        GameUIController.Instance.gameObject.SetActive(false);
        background.ChangeToStartColour();
        EveryplayHelper.Instance.StopRecording();
        CameraController.Instance.BloomOn();
    } 

    public void Reset()
    {
        ChangeState(GameState.Off);
        PickupSpawner.Instance.Reset();
        EnemySpawner.Instance.Reset();
        waveNumber = 1;
        score = 0;
        pickupsCollected = 0;
    }

    /// <summary>
    /// Runs until EndGame stops it by name. It adds 1 to TimeAliveThisGame per second of scaled
    /// time, so it halts while the game is paused.
    /// </summary>
    IEnumerator UpdateTimeAliveThisGame()
    {
        while (true)
        {
            yield return new WaitForSeconds(1);
            Statistics.Instance.AddToStatistic(Statistic.TimeAliveThisGame, 1);
        }
    }
}
