/*
 * Fills a column of text fields from the Statistics singleton each time the window is enabled. The
 * two time statistics are read as whole seconds and go through ConvertToFormattedTime. The rest
 * are counts shown with group separators.
 */
using UnityEngine;
using UnityEngine.UI;

public class StatsWindow : MonoBehaviour
{
	#region MEMBER VARS (PUBLIC)

	public Text totalTimeAliveValue;
	public Text longestTimeAliveValue;
	public Text gamesPlayedValue;
	public Text furthestWaveValue;
	public Text wavesCompletedValue;
	public Text pickupsCollectedValue;
	public Text wallBouncesValue;
	public Text enemiesExplodedValue;
	public Text orbWithOrbCollisionsValue;
	public Text orbWithEnemyCollisionsValue;
	public Text enemiesGeneratedValue;
	public Text closeCallsValue;
    public Text escapeBouncesValue;
    
	#endregion
	
	//====================================================
	
	#region MONOBEHAVIOUR FUNCTIONS

	private void OnEnable()
	{
		// Refreshed on every enable, so the figures are current each time the window opens.
		UpdateWindow();
	}

	#endregion
	
	//====================================================
	
	#region UPDATE FUNCTIONS

	private void UpdateWindow()
	{
		totalTimeAliveValue.text = ConvertToFormattedTime(GetStatistic(Statistic.TotalTimeAlive));
		longestTimeAliveValue.text = ConvertToFormattedTime(GetStatistic(Statistic.LongestTimeAlive));
		gamesPlayedValue.text = GetStatisticAsString(Statistic.GamesPlayed);
		furthestWaveValue.text = GetStatisticAsString(Statistic.FurthestWave);
		wavesCompletedValue.text = GetStatisticAsString(Statistic.WavesCompleted);
		pickupsCollectedValue.text = GetStatisticAsString(Statistic.PickupsCollected);
		wallBouncesValue.text = GetStatisticAsString(Statistic.WallBounces);
		enemiesExplodedValue.text = GetStatisticAsString(Statistic.EnemiesExploded);
		orbWithOrbCollisionsValue.text = GetStatisticAsString(Statistic.OrbWithOrbCollisions);
		orbWithEnemyCollisionsValue.text = GetStatisticAsString(Statistic.OrbWithEnemyCollisions);
		enemiesGeneratedValue.text = GetStatisticAsString(Statistic.EnemiesGenerated);
		closeCallsValue.text = GetStatisticAsString(Statistic.CloseCalls);
        escapeBouncesValue.text = GetStatisticAsString(Statistic.EscapeBounces);
    }
	
	/// <summary>
	/// Splits the seconds into hours, minutes and seconds, showing hours and minutes only when
	/// nonzero, with singular or plural labels. For 3725: hours = 1, remainder 125, minutes = 2,
	/// seconds = 5, giving "1 hour 2 mins 5 secs". Seconds always appear, so 0 gives "0 secs" and
	/// 3600 gives "1 hour 0 secs".
	/// </summary>
	private string ConvertToFormattedTime(int totalSecs)
	{
		int hours = totalSecs/(60*60);
		int secondsRemaining = totalSecs - (hours*60*60);
		int minutes = secondsRemaining/60;
		secondsRemaining -= (minutes*60);
		int seconds = secondsRemaining;
		
		string stringTime = string.Empty;

		if(hours > 0)
		{
			stringTime += hours.ToString();
			
			if(hours == 1)
			{
				stringTime += " hour ";
			}
			else
			{
				stringTime += " hours ";
			}
		}
		
		if(minutes > 0)
		{
			stringTime += minutes.ToString();
			
			if(minutes == 1)
			{
				stringTime += " min ";
			}
			else
			{
				stringTime += " mins ";
			}
		}
		
		stringTime += seconds.ToString(); 
		
		if(seconds == 1)
		{
			stringTime += " sec";
		}
		else
		{
			stringTime += " secs";
		}

		return stringTime;
	}
	
	#endregion
	
	//====================================================
	
	#region HELPER FUNCTIONS
	
	private int GetStatistic(Statistic statistic)
	{
		return Singleton<Statistics>.Instance.GetStatistic(statistic);
	}
	
	private string GetStatisticAsString(Statistic statistic)
	{
		// N0 prints a whole number with the current culture's group separator, so 12345 shows as
		// "12,345" under an English culture.
		return Singleton<Statistics>.Instance.GetStatistic(statistic).ToString("N0");
	}
	
	#endregion
}
