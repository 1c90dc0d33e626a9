/// <summary>
/// Holds the shared literal values the game looks things up by: a default camera size, names of
/// scene objects, player preference keys, scene paths, tags, the player layer, leaderboard IDs and
/// sound effect names. Every member is a const, so a C# assembly that references one gets the value
/// copied in when it is compiled, and a change here only reaches that code once it is rebuilt. The
/// class is static, so it is never instantiated and only its members are read.
/// </summary>
public static class Constants
{
    // Camera
    public const float defaultCameraSize = 11.49933f;

    // Objects & children.
    public const string vectorGridName = "Vector Grid";
    /// <summary>
    /// There is one rebounder name for each of the four sides (left, right, top and bottom), and
    /// each name is distinct.
    /// </summary>
    public const string leftRebounderName = "Left Rebounder";
    public const string rightRebounderName = "Right Rebounder";
    public const string topRebounderName = "Top Rebounder";
    public const string bottomRebounderName = "Bottom Rebounder";
    /// <summary>
    /// Object names are matched as exact strings, so case and spacing count. Note the capitalised
    /// members such as GameControllerName next to lower camel ones.
    /// </summary>
    public const string objectPoolsName = "Object Pools";
    public const string GameControllerName = "Game Controller";
    public const string OrbControllerName = "Orb Controller";
    public const string CameraFollowPointName = "Camera Follow Point";
    public const string UICameraTargetName = "Camera Target";
    public const string InGameCanvasName = "InGame Canvas";
    public const string enemySpawnerName = "Enemy Spawner";
    public const string pickupSpawnerName = "Pickup Spawner";
    public const string gravityWellName = "Gravity Well";
    public const string backgroundName = "Background";
    public const string enemyParentName = "Enemies";

    // Player Preferences IDs.
    public const string musicVolumePrefName = "Music Volume";
    /// <summary>
    /// Together with musicVolumePrefName these are the player preference keys. Renaming a key
    /// points reads at a new entry, and values saved under the old key are no longer read.
    /// </summary>
    public const string effectsVolumePrefName = "Effects Volume";
    public const string showTutorialPrefName = "Show Tutorial";

    // Scene paths.
    public const string titleScenePath = "Scenes/Title";
    /// <summary>
    /// Both scene paths share the "Scenes/" prefix and carry no file extension.
    /// </summary>
    public const string gameScenePath = "Scenes/Game";

    // Tags.
    public const string rebounderTag = "Rebounder";
    /// <summary>
    /// Each tag string here is a separate literal, so a typo gives a tag that matches nothing and
    /// no error.
    /// </summary>
    public const string enemyTag = "Enemy";
    public const string playerTag = "Player";
    public const string scorePickupTag = "Score Pickup";
    public const string powerUpPickupTag = "PowerUp Pickup";

    // Player object names.
    public const string orb1Name = "Player Orb 1";
    /// <summary>
    /// The two orb names differ only in their final digit.
    /// </summary>
    public const string orb2Name = "Player Orb 2";

    // Layers.
    public const string playerLayerName = "Player";

    // Leader boards.
    public const string leaderBoardZoneOneID = "ZONE_ONE";
    /// <summary>
    /// There are four leaderboard IDs, one for each of ZoneOne to ZoneFour in ZoneID.
    /// ZoneID.Tutorial has no matching ID.
    /// </summary>
    public const string leaderBoardZoneTwoID = "ZONE_TWO";
    public const string leaderBoardZoneThreeID = "ZONE_THREE";
    public const string leaderBoardZoneFourID = "ZONE_FOUR";

    // Audio.
    // Sound effects.
    public const string bounceSound = "Bounce";
    /// <summary>
    /// Each sound is keyed by a readable name string, and each name is unique within this group.
    /// </summary>
    public const string chargePickupCollectedSound = "Charge Pickup Collected";
    public const string orbFragmentCollectedSound = "Orb Fragment Collected";
    public const string playerExplodeSound = "Player Explode";
    public const string goalCompletedSound = "Goal Completed";
    public const string levelCompletedSound = "Level Completed";
    public const string enemyExplodeSound = "Enemy Explode";
    public const string playerSpawnChargeSound = "Player Spawn Charge";
    public const string playerSpawnSound = "Player Spawn";
    public const string endWaveChargeSound = "End Wave Charge";
    public const string endWaveExplosionSound = "End Wave Explosion";
    public const string uiButtonClickSound = "UI Button Click";
    public const string uiAlternateClickSound = "UI Alternate Click";
    public const string uiZoneUnlockDeniedSound = "UI Zone Unlock Denied";
    public const string uiZoneUnlockAcceptSound = "UI Zone Unlock Accept";
    public const string uiZoneStartButtonSound = "UI Zone Start Click";
    public const string uiZoneButtonSound = "UI Zone Button Click";
    public const string uiStoreBuyButtonSound = "UI Store Buy Button Click";
}
