/// <summary>
/// Declares the game's plain enums. None sets explicit values, so each member gets its declaration
/// index starting at 0, for example ZoneID.ZoneOne is 0 and Tutorial is 4. Inserting or reordering
/// members shifts these numbers for any code that casts them or stores them.
/// </summary>
public enum BackgroundColour
{
    Blue,
    Magenta,
    Yellow,
    Cyan,
    Red
}

public enum EnemyType
{
    Square,
    Star,
    Triangle,
    SmallTriangle,
    Torus
}

public enum ZoneID
{
    ZoneOne,
    ZoneTwo,
    ZoneThree,
    ZoneFour,
    /// <summary>
    /// Because Tutorial comes last, the four real zones keep the indices 0 to 3.
    /// </summary>
    Tutorial
}

public enum GoalType
{
    ReachValue,
    PerformTask
}

public enum GameState
{
    Off,
    On,
    WaitingToStart,
    WaveIntro,
    Running,
    GameOver,
    Paused,
    Tutorial,
    TutorialEnded
}

public enum Statistic
{
    TotalTimeAlive,
    LongestTimeAlive,
    GamesPlayed,
    FurthestWave,
    WavesCompleted,
    PickupsCollected,
    WallBounces,
    EnemiesExploded,
    OrbWithOrbCollisions,
    OrbWithEnemyCollisions,
    EnemiesGenerated,
    CloseCalls,
    EscapeBounces,
    /// <summary>
    /// The last three members track a single game, while the ones above them have no such suffix.
    /// </summary>
    PickupsCollectedThisGame,
    WavesCompletedThisGame,
    TimeAliveThisGame
}

public enum Theme
{
    Square,
    Triangle,
    Star,
    Torus
}

public enum TutorialState
{
    Start,
    LearnMovement1,
    LearnMovement2,
    AvoidEnemy1,
    AvoidEnemy2,
    OrbFragments1,
    OrbFragments2,
    Pickups1,
    Pickups2,
    Explosion,
    End,
    /// <summary>
    /// Inactive follows End, so it sits outside the ordered tutorial steps from Start to End.
    /// </summary>
    Inactive
}

public enum PowerUpType
{
    Shield,
    FreezeEnemies,
    OrbFragments,
    InvertControls,
    SpeedUpEnemies
}

public enum Modifier
{
    OrbSpeedUp,
    ExtraOrb
}

public enum ScoreType
{
    Alltime,
    Today
}

public enum NeoDuoState
{
    Titlescreen,
    ZoneSelect
}
