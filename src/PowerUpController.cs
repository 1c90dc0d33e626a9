using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Spawns one power-up pickup at a fixed point on a random timer, applies the effect reported when
/// it is collected, and undoes that effect when its timer ends or ClearAllPowerUps runs.
/// </summary>
public class PowerUpController : Singleton<PowerUpController>
{
    // Power-up prefabs
    public GameObject powerUpPickup;
    public GameObject chargePS;

    // Sprites
    public Sprite shield;                   // Power-up sprite for shield
    public Sprite invertControls;           // Power-up sprite for invert controls
    public Sprite freeze;                   // Power-up sprite for freeze enemies
    public Sprite enemySpeedUp;             // Power-up sprite for speed up enemies

    /// <summary>
    /// Spawn delays are drawn between these two bounds in seconds; the upper one is lowered by 5
    /// per frequency upgrade before each draw.
    /// </summary>
    private float minSpawnTime = 10.0f;     // Minimum time between spawning a power-up
    private float maxSpawnTime = 45.0f;     // Maximum time between spawning a power-up
    private float spawnTime;                // Time between this and last power-up
    private float timeElapsed;              // Time that has passed
    /// <summary>
    /// Seconds an uncollected pickup stays on screen before KillPickupAfterTime removes it and lets
    /// spawning resume.
    /// </summary>
    private float powerUpTimeAlive = 30.0f; // How long the power-up stays alive for before self-destructing

    private bool spawning;                                  // Whether the controller is spawning for the powe-up
    private GameObject spawnedPickup;                       // The spawned pickup object
    private ParticleSystem spawnedCharge;                   // The spawning charge
    private Vector3 powerUpPosition = new Vector3(0, -40, -2);  // Static position for the power-up to spawn in
    private bool isEnemySpeedUpActivated;                       // Handles the boss checking the enemy speed status

    /// <summary>
    /// OrbFragments doubles as the idle state: every expiry resets to it, and ClearAllPowerUps has
    /// nothing to undo for it.
    /// </summary>
    private PowerUpType currentActivePowerUp = PowerUpType.OrbFragments;    // The current activated power up

    protected PowerUpController()
    {
    }

    /// <summary>
    /// True for the 15 seconds of the enemy speed-up; cleared by StopEnemySpeedUp or
    /// ClearAllPowerUps.
    /// </summary>
    public bool IsEnemySpeedUpActivated
    {
        get { return isEnemySpeedUpActivated; }
    }

    public void StartSpawning()
    {
        // Start spawning power-ups
        spawning = true;
        timeElapsed = 0.0f;

        // Work out which time value to use
        float checkTime = maxSpawnTime;

        // Subtract the power-up spawn frequency bonus
        checkTime -= (Singleton<Player>.Instance.PowerUpFrequencyUnlocked) * 5;

        // Example: 3 frequency upgrades give 45 - 15 = 30, so the first pickup comes after 10 to
        // 30 seconds.
        spawnTime = Random.Range(minSpawnTime, checkTime);
    }

    /// <summary>
    /// Allows spawning to resume after a delay, provided that the spawned power-up has been picked up.
    /// </summary>
    public void ResumeSpawning()
    {
        // Does not reset timeElapsed; Update already set it to 0 before stopping, so a full new
        // spawnTime is waited out.
        spawning = true;
    }

    /// <summary>
    /// Stops power-up spawning if the pickup is not yet on screen.
    /// </summary>
    public void StopSpawning()
    {
        // A pickup or charge already spawned is left alone; KillPickup and ClearAllPowerUps deal
        // with those.
        spawning = false;
    }

    /// <summary>
    /// Kills the spawned pickup so it is no longer on screen.
    /// </summary>
    public void KillPickup()
    {
        // Check if there is actually a power-up on screen
        if (spawnedPickup != null)
        {
            // Stop the power-up dying after a certain time using this method
            StopCoroutine("KillPickupAfterTime");

            // Now kill the pickup
            spawnedPickup.GetComponent<PowerUpPickup>().Die();
            spawnedPickup = null;
        }
    }

    private void Update()
    {
        // Check to see if should start spawning
        if (spawning)
        {
            // Check to see if enough time has elapsed
            timeElapsed += Time.deltaTime;
            // After this fires, spawning stays off until ResumeSpawning is called by an effect
            // ending, orb fragments being collected or the pickup timing out.
            if (timeElapsed > spawnTime)
            {
                // A pickup still on screen blocks a new one, but the timer is reset and spawning
                // stops all the same.
                if (spawnedPickup == null)
                {
                    SpawnPickupAndCharge();
                }

                // Restart
                timeElapsed = 0.0f;
                // Same formula as in StartSpawning; change both together.
                spawnTime = Random.Range(minSpawnTime, maxSpawnTime - Singleton<Player>.Instance.PowerUpFrequencyUnlocked * 5);

                // Wait before spawning again
                StopSpawning();
            }
        }
    }

    /// <summary>
    /// The charge appears at once; the pickup follows one second later in SpawnPickupAfterTime,
    /// which destroys the charge a second after that.
    /// </summary>
    private void SpawnPickupAndCharge()
    {
        // Spawn the charging particles
        var charge = Instantiate(chargePS);
        charge.transform.parent = this.transform;
        charge.transform.position = powerUpPosition;
        spawnedCharge = charge.GetComponent<ParticleSystem>();

        // Play the sound
        Singleton<AudioManager>.Instance.Play("Player Spawn Charge", 1f, 1f);

        // Spawn the power up after a delay
        StartCoroutine("SpawnPickupAfterTime");
    }

    private IEnumerator SpawnPickupAfterTime()
    {
        // Delay for a second
        yield return new WaitForSeconds(1.0f);

        // Play the sound
        Singleton<AudioManager>.Instance.Play("Player Spawn", 1f, 1f);

        // Stop the particle charge burst from spinning
        spawnedCharge.Stop();

        // Spawn the power up pickup
        spawnedPickup = Instantiate(powerUpPickup);
        spawnedPickup.transform.parent = this.transform;
        spawnedPickup.transform.position = powerUpPosition;

        // Let it slowly die after a period of time using this method
        StartCoroutine("KillPickupAfterTime");

        // Wait another second then delete the charge
        yield return new WaitForSeconds(1f);
        Destroy(spawnedCharge.gameObject);
    }

    /// <summary>
    /// Started by name because StopCoroutine(string) only stops coroutines started through the
    /// string overload; KillPickup and each Collected method stop it that way.
    /// </summary>
    private IEnumerator KillPickupAfterTime()
    {
        yield return new WaitForSeconds(powerUpTimeAlive);

        // Set the pickup to die
        spawnedPickup.GetComponent<PowerUpPickup>().Die();
        spawnedPickup = null;
        // No effect was taken, so nothing else would restart the spawn timer.
        ResumeSpawning();
    }

    /// <summary>
    /// Starts the shield power up.
    /// </summary>
    public void ShieldCollected()
    {
        // Work out the power up duration
        float powerUpTime = 5 + (Singleton<Player>.Instance.ShieldDurationUnlocked * 5);

        // Set up the bar
        Singleton<GameUIController>.Instance.StartPowerUp(powerUpTime, Color.magenta, shield);

        // Add the shield to the orb
        Singleton<OrbController>.Instance.ActiveShields();

        // Record the current power up
        currentActivePowerUp = PowerUpType.Shield;

        // Display a notification
        Singleton<NotificationManager>.Instance.AddNotification("Shield Activated", Color.magenta);

        // Make the power up stay alive until it is deactivated
        StopCoroutine("KillPickupAfterTime");

        // Begin the countdown to deactivation
        StartCoroutine(StopShield(powerUpTime));
    }

    /// <summary>
    /// Starts the frozen enemies power up.
    /// </summary>
    public void FreezeCollected()
    {
        // Work out the power up duration
        float powerUpTime = 5 + (Singleton<Player>.Instance.FreezeEfficiencyUnlocked * 5);

        // Set up the bar
        Singleton<GameUIController>.Instance.StartPowerUp(powerUpTime, Color.cyan, freeze);

        // Start the enemy freeze
        Singleton<Enemies>.Instance.FreezeAllEnemies();

        // Record the current power up
        currentActivePowerUp = PowerUpType.FreezeEnemies;

        // Display a notification
        Singleton<NotificationManager>.Instance.AddNotification("Freeze Activated", Color.cyan);

        // Make the power up stay alive until it is deactivated
        StopCoroutine("KillPickupAfterTime");

        // Begin the countdown to deactivation
        StartCoroutine(StopFreeze(powerUpTime));
    }

    /// <summary>
    /// Starts the speed up enemies power up.
    /// </summary>
    public void EnemySpeedUpCollected()
    {
        // Set up the bar
        Singleton<GameUIController>.Instance.StartPowerUp(15, Color.red, enemySpeedUp);

        // Start the enemy speed up
        Singleton<Enemies>.Instance.SpeedUpAllEnemies();

        // Record the current power up
        currentActivePowerUp = PowerUpType.SpeedUpEnemies;

        // Record the speed up so the boss can move faster
        isEnemySpeedUpActivated = true;

        // Display a notification
        Singleton<NotificationManager>.Instance.AddNotification("Enemies speed increased", Color.red);

        // Make the power up stay alive until it is deactivated
        StopCoroutine("KillPickupAfterTime");

        // Begin the countdown to deactivation
        StartCoroutine(StopEnemySpeedUp());
    }

    /// <summary>
    /// Starts the inverted controls power up.
    /// </summary>
    public void InvertControlsCollected()
    {
        // Set up the bar
        Singleton<GameUIController>.Instance.StartPowerUp(15, Color.red, invertControls);

        // Invert the controls
        Singleton<OrbController>.Instance.ControlsInverted = true;

        // Record the current power up
        currentActivePowerUp = PowerUpType.InvertControls;

        // Display a notification
        Singleton<NotificationManager>.Instance.AddNotification("NEO Controls inverted", Color.red);

        // Make the power up stay alive until it is deactivated
        StopCoroutine("KillPickupAfterTime");

        // Begin the countdown to deactivation
        StartCoroutine(StopInvertedControls());
    }

    /// <summary>
    /// Hands out the collected orb fragments.
    /// </summary>
    public void OrbFragmentsCollected()
    {
        // Work out how much orb fragments to give as a reward
        int fragments = 1;
        // Reward grows by 50 per zone, e.g. ZoneThree gives 150; any other zone falls through and
        // gives 1.
        switch (Singleton<GameController>.Instance.ZoneID)
        {
            case ZoneID.ZoneOne:
                fragments = 50;
                break;
            case ZoneID.ZoneTwo:
                fragments = 100;
                break;
            case ZoneID.ZoneThree:
                fragments = 150;
                break;
            case ZoneID.ZoneFour:
                fragments = 200;
                break;
        }

        // Give the player the orb fragments
        Singleton<Player>.Instance.OrbFragments += fragments;

        // Record the current power up
        currentActivePowerUp = PowerUpType.OrbFragments;

        // Play a sound effect
        Singleton<AudioManager>.Instance.Play("Orb Fragment Collected", 1f, 1.15f);

        // Display a notification
        Singleton<NotificationManager>.Instance.AddNotification("Mega Orb Fragment Collected", Color.green);

        // Make the power up stay alive until it is deactivated
        StopCoroutine("KillPickupAfterTime");

        // If orb fragments is collected, then mega orb has been destroyed and no need to delay
        // before spawning another
        ResumeSpawning();
    }

    /// <summary>
    /// Deactivates the shield power up.
    /// </summary>
    private IEnumerator StopShield(float waitTime)
    {
        // Wait for power up to elapse
        yield return new WaitForSeconds(waitTime);

        // Deactivate the bar
        Singleton<GameUIController>.Instance.EndPowerUp();

        // Remove the shield from the orb
        Singleton<OrbController>.Instance.DeActiveShields();

        // Record the current power up
        currentActivePowerUp = PowerUpType.OrbFragments;   // Reset to default

        // Resume spawning for the next pickup
        ResumeSpawning();
    }

    /// <summary>
    /// Waits the same powerUpTime handed to the bar in FreezeCollected. Started with an
    /// IEnumerator, so only StopAllCoroutines in ClearAllPowerUps can cancel it.
    /// </summary>
    private IEnumerator StopFreeze(float waitTime)
    {
        // Wait for power up to elapse
        yield return new WaitForSeconds(waitTime);

        // Deactivate the bar
        Singleton<GameUIController>.Instance.EndPowerUp();

        // Unfreeze the enemies
        Singleton<Enemies>.Instance.UnFreezeAllEnemies();

        // Record the current power up
        currentActivePowerUp = PowerUpType.OrbFragments;

        // Resume spawning for the next pickup
        ResumeSpawning();
    }

    /// <summary>
    /// The 15 second wait must match the 15 given to the bar in EnemySpeedUpCollected.
    /// </summary>
    private IEnumerator StopEnemySpeedUp()
    {
        // Wait for power up to elapse
        yield return new WaitForSeconds(15f);

        // Deactivate the bar
        Singleton<GameUIController>.Instance.EndPowerUp();

        // Normalise the enemies
        Singleton<Enemies>.Instance.NormalSpeedAllEnemies();

        // Stop the boss checking the speed
        isEnemySpeedUpActivated = false;

        // Record the current power up
        currentActivePowerUp = PowerUpType.OrbFragments;

        // Resume spawning for the next pickup
        ResumeSpawning();
    }

    /// <summary>
    /// The 15 second wait must match the 15 given to the bar in InvertControlsCollected.
    /// </summary>
    private IEnumerator StopInvertedControls()
    {
        // Wait for power up to elapse
        yield return new WaitForSeconds(15f);

        // Turn off the power up bar
        Singleton<GameUIController>.Instance.EndPowerUp();

        // Turn off the inverted controls
        Singleton<OrbController>.Instance.ControlsInverted = false;

        // Record the current power up
        currentActivePowerUp = PowerUpType.OrbFragments;

        // Resume spawning for the next pickup
        ResumeSpawning();
    }

    /// <summary>
    /// Used by ClearAllPowerUps after StopAllCoroutines has cut SpawnPickupAfterTime short and left
    /// the charge behind.
    /// </summary>
    private IEnumerator KillCharge()
    {
        // Stop the charge and wait a second to kill it
        spawnedCharge.Stop();
        yield return new WaitForSeconds(1f);
        Destroy(spawnedCharge.gameObject);
    }

    /// <summary>
    /// Clears all currently active power ups and resets the system.
    /// </summary>
    public void ClearAllPowerUps()
    {
        // Cancels pending spawns, the pickup timeout and any Stop timer, so the active effect must
        // be undone by hand below. KillCharge has to start after this or it would be cancelled
        // too.
        StopAllCoroutines();

        // Kill the charge if it exists
        if (spawnedCharge != null)
        {
            // Start the coroutine
            StartCoroutine(KillCharge());
        }

        // Kill the power up bar
        Singleton<GameUIController>.Instance.EndPowerUp();

        // Deactivate current power up
        switch (currentActivePowerUp)
        {
            // OrbFragments has no case since it is instant and has nothing to undo.
            case PowerUpType.FreezeEnemies:
                Singleton<Enemies>.Instance.UnFreezeAllEnemies();
                break;
            case PowerUpType.InvertControls:
                Singleton<OrbController>.Instance.ControlsInverted = false;
                break;
            case PowerUpType.Shield:
                Singleton<OrbController>.Instance.DeActiveShields();
                break;
            case PowerUpType.SpeedUpEnemies:
                isEnemySpeedUpActivated = false;
                Singleton<Enemies>.Instance.NormalSpeedAllEnemies();
                break;
        }

        // Reset to default
        currentActivePowerUp = PowerUpType.OrbFragments;
    }
}
