using System.Collections.Generic;
using System.IO;
using UnityEngine;

/// <summary>
/// Holds the three goals of the player's current level. Goals met during a run are kept in a
/// separate list until ApplyCompletedGoals at game over, and only then marked completed.
/// </summary>
public class Goals : Singleton<Goals> {

    /// <summary>
    /// Always three entries once SetupGoals has run. Index 0..2 stands for goal number 1..3.
    /// </summary>
    private CurrentGoal[] currentGoals;
    private string saveFilePath;

    // Goals completed this game - list of IDs.
    private List<int> goalsCompletedThisGame = new List<int>();

    // Data for ALL the goals the game uses
    // Level, Description, GoalType, Statistic, GoalValue    
    private Goal[] goalsData = new Goal[] {
        new Goal (1, "Survive Wave 1", GoalType.ReachValue, Statistic.WavesCompletedThisGame, 1),
        new Goal (1, "Collect 10 Pickups", GoalType.ReachValue, Statistic.PickupsCollected, 10),
        new Goal (1, "Survive for 20 seconds", GoalType.ReachValue, Statistic.TimeAliveThisGame, 20),

        new Goal (2, "Finish 5 waves", GoalType.ReachValue, Statistic.WavesCompleted, 5),
        new Goal (2, "Collect 10 pickups in one game", GoalType.ReachValue, Statistic.PickupsCollectedThisGame, 10),
        new Goal (2, "Perform a wall bounce", GoalType.PerformTask, Statistic.WallBounces, 1),

        new Goal (3, "Survive to Wave 3", GoalType.ReachValue, Statistic.WavesCompletedThisGame, 2),
        new Goal (3, "Perform a NEO to NEO collision", GoalType.PerformTask, Statistic.OrbWithOrbCollisions, 1),
        new Goal (3, "Play for 5 minutes total", GoalType.ReachValue, Statistic.TotalTimeAlive, 300),

        new Goal (4, "Survive to Wave 5", GoalType.ReachValue, Statistic.WavesCompletedThisGame, 4),
        new Goal (4, "Play 50 Games", GoalType.ReachValue, Statistic.GamesPlayed, 50),
        new Goal (4, "Destroy 200 enemies", GoalType.ReachValue, Statistic.EnemiesExploded, 200),

        new Goal (5, "Survive for 2 minutes", GoalType.ReachValue, Statistic.TimeAliveThisGame, 120),
        new Goal (5, "Perform a Close Call", GoalType.PerformTask, Statistic.CloseCalls, 1),
        new Goal (5, "Play for 10 minutes total", GoalType.ReachValue, Statistic.TotalTimeAlive, 600),

        new Goal (6, "Play for 30 minutes total", GoalType.ReachValue, Statistic.TotalTimeAlive, 1800),
        new Goal (6, "Have 20 NEO to NEO collisions", GoalType.ReachValue, Statistic.OrbWithOrbCollisions, 20),
        new Goal (6, "Perform 15 Close Calls", GoalType.ReachValue, Statistic.CloseCalls, 15),

        new Goal (7, "Survive to Wave 8", GoalType.ReachValue, Statistic.WavesCompletedThisGame, 7),
        new Goal (7, "Play 100 Games", GoalType.ReachValue, Statistic.GamesPlayed, 100),
        new Goal (7, "Destroy 500 enemies", GoalType.ReachValue, Statistic.EnemiesExploded, 500),

        new Goal (8, "Survive for 5 minutes", GoalType.ReachValue, Statistic.TimeAliveThisGame, 300),
        new Goal (8, "Have 50 NEO to Enemy collisions", GoalType.ReachValue, Statistic.OrbWithEnemyCollisions, 50),
        new Goal (8, "Perform 50 Wall Bounces", GoalType.ReachValue, Statistic.WallBounces, 50),

        new Goal (9, "Survive to Wave 10", GoalType.ReachValue, Statistic.WavesCompletedThisGame, 9),
        new Goal (9, "Destroy 1000 enemies", GoalType.ReachValue, Statistic.EnemiesExploded, 1000),
        new Goal (9, "Perform 50 Close Calls", GoalType.ReachValue, Statistic.CloseCalls, 50) };

    protected Goals () { }

    //-------------------------------------
    // GetGoalID (Public)
    //-------------------------------------
    public int GetGoalID (int goalNumber) {
        // Goal numbers are 1-based. Anything outside 1..3 gives -1 rather than an index error.
        if (goalNumber < 1 || goalNumber > 3) {
            return -1;
        }

        return currentGoals[goalNumber - 1].GoalID;
    }

    //-------------------------------------
    // HaveGoalsBeenCompletedThisGame (Public)
    //-------------------------------------
    public bool HaveGoalsBeenCompletedThisGame () {
        // At max level this reports false, so no end-of-game goal summary is shown.
        if (Player.Instance.Level == Player.Instance.MaxLevel ()) {
            return false;
        }

        if (goalsCompletedThisGame.Count > 0) {
            return true;
        }
        return false;
    }

    //-------------------------------------
    // IsGoalCompletedThisGame (Public)
    //-------------------------------------
    public bool IsGoalCompletedThisGame (int goalID) {
        return goalsCompletedThisGame.Contains (goalID);
    }

    //-------------------------------------
    // Awake (Private)
    // Set up save path and goals
    //-------------------------------------
    void Awake () {
        // Find out where we should save our data
        saveFilePath = Application.persistentDataPath + "/goals.dat";

        // If a statistic changes check our goals
        Statistics.OnStatisticChanged += StatisticChanged;

        // Setup goals for the first time, load() will overwrite them if a save exists
        SetupGoals ();
    }

    //-------------------------------------
    // OnEnable (Private)
    // Load save file
    //-------------------------------------
    void OnEnable () {
        // Load goals
        Load ();
    }

    //-------------------------------------
    // OnDisable (Private)
    // Save file
    //-------------------------------------
    void OnDisable () {
        // Only the three completed flags are written. Which goals they belong to is recomputed
        // from the player's level, so the saved flags only make sense for the level at save time.
        Save ();
    }

    //-------------------------------------
    // DeleteSave (Public)
    // Delete saved goal state
    //-------------------------------------
    public void DeleteSave () {
        if (File.Exists (saveFilePath)) {
            File.Delete (saveFilePath);
        }

        // Setup goals to clear them
        SetupGoals ();
    }

    //-------------------------------------
    // Save (Public)
    // Save goal state
    //-------------------------------------
    public void Save () {
        // Make the data to save
        GoalsData data = new GoalsData ();
        data.goalOneCompleted = currentGoals[0].Completed;
        data.goalTwoCompleted = currentGoals[1].Completed;
        data.goalThreeCompleted = currentGoals[2].Completed;

        // Serialize the data
        File.WriteAllText (saveFilePath, JsonUtility.ToJson (data));
    }

    //-------------------------------------
    // Load (Public)
    // Load Goals
    //-------------------------------------
    public void Load () {
        // Check if the goals save file exists
        if (File.Exists (saveFilePath)) {
            GoalsData data;
            try {
                // Invalid JSON throws ArgumentException. The goals from SetupGoals are then kept
                // as they are.
                data = JsonUtility.FromJson<GoalsData> (File.ReadAllText (saveFilePath));
            } catch (System.ArgumentException) {
                // Unreadable save - keep the goals as set up
                return;
            }
            if (data == null) {
                return;
            }

            // Setup goals from loaded data
            currentGoals[0].Completed = data.goalOneCompleted;
            // Loaded flags replace the ones SetupGoals derived from statistics, so a saved false
            // replaces a statistic-based true.
            currentGoals[1].Completed = data.goalTwoCompleted;
            currentGoals[2].Completed = data.goalThreeCompleted;
        }
    }

    //-------------------------------------
    // SetupGoals (Private)
    // Choose goals for this zone
    //-------------------------------------
    private void SetupGoals () {
        currentGoals = new CurrentGoal[3];

        // Completed player's max level - no more goals to set
        if (Player.Instance.Level == Player.Instance.MaxLevel ()) {
            // At max level, placeholder IDs 0..2 keep the array filled so Save and GetGoalID can
            // still index it. The lookups that need real goals return early at max level.
            currentGoals[0] = new CurrentGoal (0, false);
            currentGoals[1] = new CurrentGoal (1, false);
            currentGoals[2] = new CurrentGoal (2, false);
        } else {
            // Work out which goals to use
            int goalNumber = (Player.Instance.Level - 1) * 3;
            // goalsData must hold exactly three entries per level, in level order, because the
            // index is derived from the level. For example, level 4 gives IDs 9, 10 and 11. The
            // Goal's own level value is not read.
            currentGoals[0] = new CurrentGoal (goalNumber, false);
            currentGoals[1] = new CurrentGoal ((goalNumber + 1), false);
            currentGoals[2] = new CurrentGoal ((goalNumber + 2), false);

            // Check if any of the goals are already completed thru statistic checks
            foreach (CurrentGoal currentGoal in currentGoals) {
                // Only ReachValue goals can be pre-completed from existing totals. PerformTask
                // goals need the event to happen while they are the active goals.
                if (goalsData[currentGoal.GoalID].GoalType == GoalType.ReachValue) {
                    if (Statistics.Instance.GetStatistic (goalsData[currentGoal.GoalID].Statistic) >= goalsData[currentGoal.GoalID].GoalValue) {
                        currentGoal.Completed = true;
                    }

                }
            }
        }

        SaveManager.Instance.SetDirty ();
    }


    //-------------------------------------
    // AreAllGoalsCompleted (Public)
    //-------------------------------------
    public bool AreAllGoalsCompleted () {
        if (Player.Instance.Level == Player.Instance.MaxLevel ()) {
            return false;
        }

        // A goal counts as done if it is saved as completed or was met this run. This lets the
        // level-up notice fire during play.
        bool allCompleted = true;
        foreach (CurrentGoal currentGoal in currentGoals) {
            if (!currentGoal.Completed && !goalsCompletedThisGame.Contains (currentGoal.GoalID)) {
                allCompleted = false;
            }
        }
        return allCompleted;
    }

    //-------------------------------------
    // GetGoalInfo (Public)
    // Return the description and completed status of a goal
    //-------------------------------------
    public GoalInfo GetGoalInfo (int goalNumber) {
        if (Player.Instance.Level == Player.Instance.MaxLevel ()) {
            return null;
        }

        if (goalNumber < 1 || goalNumber > 3) {
            return null;
        }

        // Stays null until SetupGoals has run in Awake.
        if (currentGoals == null) {
            return null;
        }

        return new GoalInfo (goalsData[currentGoals[goalNumber - 1].GoalID].Description, currentGoals[goalNumber - 1].Completed);
    }

    //-------------------------------------
    // StatisticChanged (Private)
    // We have changed a statistic - check to see if any goals involve this (and whether
    // we have completed the statistic's goal)
    //-------------------------------------
    void StatisticChanged (Statistic statistic, int newValue) {
        if (Player.Instance.Level == Player.Instance.MaxLevel ()) {
            return;
        }

        // Skipping completed goals and goals already in this run's list means each goal is
        // announced at most once per run.
        foreach (CurrentGoal currentGoal in currentGoals) {
            // Check this goal isn't already completed
            if (!currentGoal.Completed && !goalsCompletedThisGame.Contains (currentGoal.GoalID) &&
                // Is the changed statistic relevant to this goal?
                goalsData[currentGoal.GoalID].Statistic == statistic) {
                // Have we met the criteria for the goal?
                bool success = false;
                switch (goalsData[currentGoal.GoalID].GoalType) {
                    case GoalType.ReachValue:
                        // Compares the new value, not an increment. A "ThisGame" statistic must
                        // reach the target within one run; for example, "Survive to Wave 3" needs
                        // WavesCompletedThisGame >= 2.
                        if (newValue >= goalsData[currentGoal.GoalID].GoalValue) {
                            success = true;
                        }

                        break;
                    // Any change to the matching statistic counts, whatever the new value.
                    case GoalType.PerformTask:
                        success = true;
                        break;
                }
                if (success) {
                    // Player has just won this goal
                    goalsCompletedThisGame.Add (currentGoal.GoalID);

                    // Show a notification informing the player of what goals they have completed
                    NotificationManager.Instance.AddNotification ("Completed:\n" + goalsData[currentGoal.GoalID].Description, Color.green);
                    if (AreAllGoalsCompleted ()) {
                        // The level shown is still the one just finished, because CompletedLevel
                        // is only called in ApplyCompletedGoals.
                        NotificationManager.Instance.AddNotification ("Level Up!\nLevel " + Player.Instance.Level.ToString () + " Completed", new Color (1.0f, 0.48235294f, 0.0f));
                        AudioManager.Instance.Play ("Level Completed", 1.0f, 1.0f);
                    } else {
                        AudioManager.Instance.Play ("Goal Completed", 1.0f, 1.0f);
                    }

                    // Flag game state and player etc as dirty so they will be saved out
                    SaveManager.Instance.SetDirty ();
                }
            }
        }
    }

    //-------------------------------------
    // ApplyCompletedGoals (Public)
    // Game is over - apply any goals won this run
    //-------------------------------------
    public void ApplyCompletedGoals () {
        // Apply goals completed
        foreach (int goalID in goalsCompletedThisGame) {
            foreach (CurrentGoal currentGoal in currentGoals) {
                if (!currentGoal.Completed && goalID == currentGoal.GoalID) {
                    currentGoal.Completed = true;
                }
            }
        }
        // Cleared after merging, so the next run starts with an empty list.
        goalsCompletedThisGame.Clear ();

        if (AreAllGoalsCompleted ()) {
            // Must run before SetupGoals, which picks the new goals from Player.Level. At most one
            // level is gained per call, even if the new level's goals are already met by
            // statistics.
            Player.Instance.CompletedLevel ();
            SetupGoals ();
        }

        // Flag game state and player etc as dirty so they will be saved out
        SaveManager.Instance.SetDirty ();
    }
}
