/*
 * Singleton front end to the VoxelBusters native game services for leaderboards, achievements and
 * sign-in. Each UI or score call first checks that the services are available and the local user
 * is authenticated. Leaderboard calls map a ZoneID to a leaderboard ID. AuthenticateUser signs in,
 * passes each zone's positive all-time high score back to Player.SetHighScore, then raises the
 * static OnLoggedIn event.
 */
using UnityEngine;
using VoxelBusters.NativePlugins.GameServices;
using VoxelBusters.NativePlugins.Common;
using VoxelBusters.NativePlugins.LocalUser;
using VoxelBusters.NativePlugins.Score;
using VoxelBusters.NativePlugins.Internal;


public class GameCenter : Singleton<GameCenter>
{
	protected GameCenter() { } // guarantee this will be always a singleton only - can't use the constructor!

	public delegate void LoggedIn();
	/// <summary>
	/// Static, so listeners subscribe on the type. It is null until someone subscribes, hence the
	/// check before raising it.
	/// </summary>
	public static event LoggedIn OnLoggedIn;
	public bool IsGameServicesAvailable()
	{
		if (NPBinding.GameServices.IsAvailable())
        {
			return true;
		}
		else
		{
			return false;
		}
	}
	public bool IsUserAuthenticated()
	{
		if(NPBinding.GameServices.LocalUser.IsAuthenticated)
		{
			return true;
		}

		return false;
	}
	public void ShowLeaderboard()
	{
		if(IsGameServicesAvailable() && IsUserAuthenticated())
		{
			// Shows the leaderboard of whichever zone ZoneSelect reports as current.
			ZoneID zoneId = Singleton<ZoneSelect>.Instance.CurrentZone();
			string leaderboardID = ZoneIDToLeaderboardID(zoneId);
			NPBinding.GameServices.ShowLeaderboardUIWithGlobalID(leaderboardID, VoxelBusters.NativePlugins.eLeaderboardTimeScope.ALL_TIME ,(string _error) => {
			});
		}
	}
	public void ShowAchievements()
	{
		if(IsGameServicesAvailable() && IsUserAuthenticated())
		{
			NPBinding.GameServices.ShowAchievementsUI(delegate(string error)
			{
			});
		}
	}
	private string ZoneIDToLeaderboardID(ZoneID zoneID)
	{
		// Zone one's ID is the starting value, so any ZoneID not listed below falls back to the
		// zone one leaderboard.
		string leaderboardId = "ZONE_ONE";
        switch(zoneID)
        {
            case ZoneID.ZoneOne:
                leaderboardId = "ZONE_ONE";
                break;
            case ZoneID.ZoneTwo:
                leaderboardId = "ZONE_TWO";
                break;
            case ZoneID.ZoneThree:
                leaderboardId = "ZONE_THREE";
                break;
            case ZoneID.ZoneFour:
                leaderboardId = "ZONE_FOUR";
                break;
            default:
                break;
        }

		return leaderboardId;
	}
	public bool ReportScore(ZoneID zoneID, int score)
	{
		// Returns true once the submission is issued, not when it succeeds, because the outcome is
		// only passed to the callback. False means nothing was sent.
		if(Singleton<GameCenter>.Instance.IsGameServicesAvailable() && Singleton<GameCenter>.Instance.IsUserAuthenticated())
		{
			string leaderboardId = ZoneIDToLeaderboardID(zoneID);
			NPBinding.GameServices.ReportScoreWithGlobalID(leaderboardId, score, (_success, _error) => {
			});
			return true;
		}
		return false;
	}

	public void AuthenticateUser ()
	{
		// Skips sign-in when a user is already authenticated, so OnLoggedIn is not raised again in
		// that case.
		if (!IsUserAuthenticated ()) {
			Debug.Log ("Attempting Authentication");
			NPBinding.GameServices.LocalUser.Authenticate (delegate(bool success, string error) {
				if (success) {
					Debug.Log ("Sign-In Successfully");
					Debug.Log ("Local User Details : " + NPBinding.GameServices.LocalUser.ToString ());
                    //sync player scores to Gamecenter
                    if(Singleton<Player>.Instance.GetHighScore(ZoneID.ZoneOne, ScoreType.Alltime) > 0) { Singleton<Player>.Instance.SetHighScore(ZoneID.ZoneOne, Singleton<Player>.Instance.GetHighScore(ZoneID.ZoneOne, ScoreType.Alltime)); }
                    if(Singleton<Player>.Instance.GetHighScore(ZoneID.ZoneTwo, ScoreType.Alltime) > 0) { Singleton<Player>.Instance.SetHighScore(ZoneID.ZoneTwo, Singleton<Player>.Instance.GetHighScore(ZoneID.ZoneTwo, ScoreType.Alltime)); }
                    if(Singleton<Player>.Instance.GetHighScore(ZoneID.ZoneThree, ScoreType.Alltime) > 0) { Singleton<Player>.Instance.SetHighScore(ZoneID.ZoneThree, Singleton<Player>.Instance.GetHighScore(ZoneID.ZoneThree, ScoreType.Alltime)); }
                    if(Singleton<Player>.Instance.GetHighScore(ZoneID.ZoneFour, ScoreType.Alltime) > 0) { Singleton<Player>.Instance.SetHighScore(ZoneID.ZoneFour, Singleton<Player>.Instance.GetHighScore(ZoneID.ZoneFour, ScoreType.Alltime)); }
                    // Raised only on a successful sign-in and after the high-score pass above,
                    // which skips any zone whose stored score is zero or less.
                    if (OnLoggedIn != null)
                        OnLoggedIn();
				}
				else {
					Debug.Log ("Sign-In Failed with error " + error);
				}
			});
		}
	}
}
