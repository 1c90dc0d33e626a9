// Stand-in for VoxelBusters Native Plugins' game services (VoxelBusters.NativePlugins): an available service
// that signs the local player in, keeps the scores and achievement progress reported in this session, writes
// its leaderboard and achievement screens to the log, and answers every call on a later frame.
using System.Collections.Generic;
using UnityEngine;
using VoxelBusters.NativePlugins.Common;
using VoxelBusters.NativePlugins.GameServices;
using VoxelBusters.NativePlugins.Internal;
using VoxelBusters.NativePlugins.LocalUser;
using VoxelBusters.NativePlugins.Score;

/// <summary>The plugin's entry point, outside its namespaces as the game's files reach it.</summary>
public static class NPBinding
{
    private static GameServicesController gameServices;

    static NPBinding()
    {
        Engine.OnReset += () => gameServices = null;
    }

    /// <summary>The game services of this world: a fresh world (Engine.Reset) starts signed out with nothing reported.</summary>
    public static GameServicesController GameServices
    {
        get { return gameServices ?? (gameServices = new GameServicesController()); }
    }
}

namespace VoxelBusters.NativePlugins
{
    public enum eLeaderboardTimeScope
    {
        ALL_TIME
    }

    /// <summary>A share sheet's answer; the stand-in shows none.</summary>
    public enum eShareResult
    {
    }

    public class Achievement
    {
        internal Achievement(string globalIdentifier)
        {
            GlobalIdentifier = globalIdentifier;
        }

        public string GlobalIdentifier { get; private set; }
    }
}

namespace VoxelBusters.NativePlugins.Common
{
    public delegate void ViewClosed(string error);
}

namespace VoxelBusters.NativePlugins.Score
{
    public delegate void ReportScoreCompletion(bool success, string error);
}

namespace VoxelBusters.NativePlugins.LocalUser
{
    public delegate void AuthenticationCompletion(bool success, string error);

    public class LocalPlayer
    {
        internal LocalPlayer()
        {
        }

        public bool IsAuthenticated { get; private set; }

        /// <summary>Signs the player in; the answer comes on a later frame.</summary>
        public void Authenticate(AuthenticationCompletion onCompletion)
        {
            Engine.NextFrame(() =>
            {
                IsAuthenticated = true;
                onCompletion(true, null);
            });
        }

        public override string ToString()
        {
            return "Local player (signed in: " + IsAuthenticated + ")";
        }
    }
}

namespace VoxelBusters.NativePlugins.GameServices
{
    public delegate void ReportProgressCompletion(bool success, string error);
    public delegate void LoadAchievementsCompletion(Achievement[] achievements, string error);

    public class GameServicesController
    {
        private readonly Dictionary<string, long> bestScores = new Dictionary<string, long>();
        private readonly Dictionary<string, double> progress = new Dictionary<string, double>();

        internal GameServicesController()
        {
            LocalUser = new LocalPlayer();
        }

        public LocalPlayer LocalUser { get; private set; }

        public bool IsAvailable()
        {
            return true;
        }

        /// <summary>Keeps the player's best score on the board.</summary>
        public void ReportScoreWithGlobalID(string globalID, long score, ReportScoreCompletion onCompletion)
        {
            long best;
            if (!bestScores.TryGetValue(globalID, out best) || score > best)
            {
                bestScores[globalID] = score;
            }
            Engine.NextFrame(() => onCompletion(true, null));
        }

        public void ReportProgressWithGlobalID(string globalID, double percentageCompleted, ReportProgressCompletion onCompletion)
        {
            double reached;
            progress.TryGetValue(globalID, out reached);
            progress[globalID] = System.Math.Max(reached, percentageCompleted);
            Engine.NextFrame(() => onCompletion(true, null));
        }

        /// <summary>The achievements reported so far.</summary>
        public void LoadAchievements(LoadAchievementsCompletion onCompletion)
        {
            List<Achievement> achievements = new List<Achievement>();
            foreach (string globalID in progress.Keys)
            {
                achievements.Add(new Achievement(globalID));
            }
            Engine.NextFrame(() => onCompletion(achievements.ToArray(), null));
        }

        public void ShowLeaderboardUIWithGlobalID(string globalID, eLeaderboardTimeScope timeScope, ViewClosed onCompletion)
        {
            long best;
            string board = bestScores.TryGetValue(globalID, out best) ? "1. Local player " + best : "no scores";
            NativeView.Show("Leaderboard " + globalID + " (" + timeScope + "): " + board, onCompletion);
        }

        public void ShowAchievementsUI(ViewClosed onCompletion)
        {
            List<string> lines = new List<string>();
            foreach (KeyValuePair<string, double> entry in progress)
            {
                lines.Add(entry.Key + " " + entry.Value + "%");
            }
            NativeView.Show("Achievements: " + (lines.Count > 0 ? string.Join(", ", lines) : "none"), onCompletion);
        }
    }
}

namespace VoxelBusters.NativePlugins.Internal
{
    /// <summary>The service's own screens: written to the log, and closed on a later frame.</summary>
    internal static class NativeView
    {
        internal static void Show(string text, ViewClosed onClosed)
        {
            Debug.Log(text);
            Engine.NextFrame(() => onClosed(null));
        }
    }
}
