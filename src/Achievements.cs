/*
 * Tracks five achievements and reports them to the native game services when the player's level,
 * unlocked zone or statistics reach set thresholds. Checks run on zone unlock, on level change and
 * after login. Login first loads the achievements the service already holds and marks them, so
 * only the rest are evaluated. thisSessionComplete is the shared record: an ID is added before it
 * is reported and removed again if the report cannot be sent.
 */
using UnityEngine;
using System.Collections.Generic;
using VoxelBusters.NativePlugins;
 
public class Achievements : Singleton<Achievements> {
 
    /// <summary>
    /// The position of each ID must equal its AchievementType value, because CheckAchievements
    /// casts the array index to the enum.
    /// </summary>
    string[]                    achievementGlobalIDs = {
        "ACH_NEO_MASTER",
        "ACH_ZONER",
        "ACH_JUST_STARTING",
        "ACH_WAVE_RIDER",
        "ACH_DESTROYER",
    };
    /// <summary>
    /// Holds IDs that were reported this session or loaded from the service. CheckAchievements
    /// skips any ID found here.
    /// </summary>
    List<string>                thisSessionComplete = new List<string>();
    Achievement[]               completedAchievements;
 
    public enum AchievementType
    {
        NeoMaster = 0,
        Zoner = 1,
        JustStarting = 2,
        WaveRider = 3,
        Destroyer = 4,
    }
 
    protected Achievements () {}
 
    // Use this for initialization
    void Start () {
        Player.OnUnlockZone += CheckAchievements;
        Player.OnLevelChanged += CheckAchievements;
        GameCenter.OnLoggedIn += OnLoggedIn;
    }
 
    void ReportAchievement (string globalID, double progress)
    {
        // Without an available service and an authenticated user the report is dropped. The ID
        // is then unmarked, so the check after login reports it.
        if (Singleton<GameCenter>.Instance.IsGameServicesAvailable() && Singleton<GameCenter>.Instance.IsUserAuthenticated())
        {
            // The callback is empty, so the ID stays marked whatever the service replies.
            NPBinding.GameServices.ReportProgressWithGlobalID(globalID, progress, (bool _status, string _error) => {});
        }
        else
        {
            thisSessionComplete.Remove(globalID);
        }
    }
 
    public void OnLoggedIn ()
    {
        if (Singleton<GameCenter>.Instance.IsGameServicesAvailable() && Singleton<GameCenter>.Instance.IsUserAuthenticated())
        {
            // The list arrives in an asynchronous callback. On a null list the error is logged and
            // no check is run.
            NPBinding.GameServices.LoadAchievements((Achievement[] achievements, string error) => {
 
                if (achievements == null)
                {
                    Debug.Log("Couldn't load achievement list with error = " + error);
                    return;
                }
 
                completedAchievements = achievements;
                if (completedAchievements != null)
                {
                    foreach (Achievement a in completedAchievements)
                    {
                        if (!thisSessionComplete.Contains(a.GlobalIdentifier))
                        {
                            thisSessionComplete.Add(a.GlobalIdentifier);
                        }
                    }
                }
                // This runs after the service's IDs are merged, so achievements already earned
                // elsewhere are not reported again.
                CheckAchievements();
            });
        }
    }
 
    public void CheckAchievements ()
    {
        for (int i = 0; i < achievementGlobalIDs.Length; i++)
        {
            if (!thisSessionComplete.Contains(achievementGlobalIDs[i]))
            {
                // For example, i = 3 casts to WaveRider, which pairs with "ACH_WAVE_RIDER".
                switch((AchievementType)i)
                {
                case AchievementType.NeoMaster:
                    CheckAndReportNeoMaster();
                    break;
                case AchievementType.Zoner:
                    CheckAndReportZoner();
                    break;
                case AchievementType.JustStarting:
                    CheckAndReportJustStarting();
                    break;
                case AchievementType.WaveRider:
                    CheckAndReportWaveRider();
                    break;
                case AchievementType.Destroyer:
                    CheckAndReportDestroyer();
                    break;
                }
            }
        }
    }
 
    void CheckAndReportNeoMaster ()
    {
        // Only a level of exactly 20 qualifies; for example, level 21 does not.
        if (Singleton<Player>.Instance.Level == 20)
        {
            // Marked before reporting; a dropped report unmarks it. A progress of 100 is full
            // completion.
            thisSessionComplete.Add(achievementGlobalIDs[(int)AchievementType.NeoMaster]);
            ReportAchievement(achievementGlobalIDs[(int)AchievementType.NeoMaster], 100);
        }
    }
 
    void CheckAndReportZoner ()
    {
        // Only an unlocked zone equal to ZoneFour qualifies.
        if (Singleton<Player>.Instance.UnlockedZone == ZoneID.ZoneFour)
        {
            thisSessionComplete.Add(achievementGlobalIDs[(int)AchievementType.Zoner]);
            ReportAchievement(achievementGlobalIDs[(int)AchievementType.Zoner], 100);
        }
    }
 
    void CheckAndReportJustStarting ()
    {
        // Needs at least one completed wave.
        if (Singleton<Statistics>.Instance.GetStatistic(Statistic.WavesCompleted) > 0)
        {
            thisSessionComplete.Add(achievementGlobalIDs[(int)AchievementType.JustStarting]);
            ReportAchievement(achievementGlobalIDs[(int)AchievementType.JustStarting], 100);
        }
    }
 
    void CheckAndReportWaveRider ()
    {
        // Needs a furthest wave of 10 or more.
        if (Singleton<Statistics>.Instance.GetStatistic(Statistic.FurthestWave) >= 10)
        {
            thisSessionComplete.Add(achievementGlobalIDs[(int)AchievementType.WaveRider]);
            ReportAchievement(achievementGlobalIDs[(int)AchievementType.WaveRider], 100);
        }
    }
 
    void CheckAndReportDestroyer ()
    {
        // Needs 100 or more exploded enemies.
        if (Singleton<Statistics>.Instance.GetStatistic(Statistic.EnemiesExploded) >= 100)
        {
            thisSessionComplete.Add(achievementGlobalIDs[(int)AchievementType.Destroyer]);
            ReportAchievement(achievementGlobalIDs[(int)AchievementType.Destroyer], 100);
        }
    }
}
