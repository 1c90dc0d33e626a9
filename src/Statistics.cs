using UnityEngine;
using System.IO;

/// <summary>
/// Wrapper needed because JsonUtility serializes objects, not a bare array at the top level.
/// </summary>
[System.Serializable]
class StatisticsData
{
    public int[] statistics = null;
}

/// <summary>
/// Holds all of the statistics of the player and updates them upon request.
/// </summary>
public class Statistics : Singleton<Statistics>
{
    // A custom event so other classes can check when statistics change
    public delegate void StatisticChanged(Statistic statistic, int newValue);
    public static event StatisticChanged OnStatisticChanged;

    /// <summary>
    /// Indices 0 to 12 are visible, 13 to 15 internal; Statistic values are used directly as
    /// indices, so they must stay below 16.
    /// </summary>
    private const int visibleStats = 13;    // The number of visible stats in the visible list
    private const int internalStats = 3;    // How many will have no visible impact
    private const int numberOfStats = visibleStats + internalStats;                 // Calculated
    private int[] statistics = null;                  // All the statistics
    private string saveFilePath;

    protected Statistics()
    {
    }

    void Awake()
    {
        saveFilePath = Application.persistentDataPath + "/stats.dat";

        // Awake runs before OnEnable, so the array exists before Load fills it.
        statistics = new int[numberOfStats];

        // Set all the values to 0
        for (int i = 0; i < numberOfStats; i++)
        {
            statistics[i] = 0;
        }
    }

    void OnEnable()
    {
        Load();
    }

    void OnDisable()
    {
        Save();
    }

    /// <summary>
    /// Deletes the current save file, resetting the stats.
    /// </summary>
    public void DeleteSave()
    {
        if (File.Exists(saveFilePath))
        {
            File.Delete(saveFilePath);
        }

        ResetSaveData();
    }

    /// <summary>
    /// Sets the save data back to its default values.
    /// </summary>
    private void ResetSaveData()
    {
        for (int i = 0; i < numberOfStats; i++)
        {
            statistics[i] = 0;
        }

        Singleton<SaveManager>.Instance.SetDirty();
    }

    /// <summary>
    /// Save the current statistics to persistent memory.
    /// </summary>
    public void Save()
    {
        StatisticsData data = new StatisticsData();
        
        // Make sure the file is set back to its default format
        data.statistics = new int[numberOfStats];
        for (int i = 0; i < numberOfStats; i++)
        {
            data.statistics[i] = statistics[i];
        }

        File.WriteAllText(saveFilePath, JsonUtility.ToJson(data));
    }

    /// <summary>
    /// Load the statistics from persistent memory.
    /// </summary>
    public void Load()
    {
        if (File.Exists(saveFilePath))
        {
            StatisticsData data;
            try
            {
                // Malformed JSON throws ArgumentException and keeps the current values; file read
                // errors are not caught.
                data = JsonUtility.FromJson<StatisticsData>(File.ReadAllText(saveFilePath));
            }
            catch (System.ArgumentException)
            {
                return;
            }

            if (data == null || data.statistics == null)
            {
                return;
            }

            // Record what was loaded
            for (int i = 0; i < numberOfStats && i < data.statistics.Length; i++)
            {
                statistics[i] = data.statistics[i];
            }
        }
    }

    /// <summary>
    /// Resets all internal statistics to 0.
    /// </summary>
    public void ResetInternalStats()
    {
        for (int i = visibleStats; i < numberOfStats; i++)
        {
            statistics[i] = 0;
        }

        Singleton<SaveManager>.Instance.SetDirty();
    }

    public int GetStatistic(Statistic statistic)
    {
        return statistics[(int)statistic];
    }

    public void SetStatistic(Statistic statistic, int value)
    {
        // Only save statistics if it is not the tutorial
        // The game object will be inactive when tutorial loads
        if (Singleton<GameController>.Instance.gameObject.activeInHierarchy &&
            Singleton<GameController>.Instance.gameState == GameState.Tutorial)
        {
            // Tutorial changes are dropped with no save mark and no event.
            return;
        }


        statistics[(int)statistic] = value;
        Singleton<SaveManager>.Instance.SetDirty();

        if (OnStatisticChanged != null)
        {
            OnStatisticChanged(statistic, statistics[(int)statistic]);
        }
    }

    public void AddToStatistic(Statistic statistic, int value)
    {
        // Goes through SetStatistic, so the tutorial rule, save mark and event all apply; the sum
        // wraps on int overflow.
        SetStatistic(statistic, (statistics[(int)statistic] + value));
    }

    public int[] GetAllStatistics()
    {
        // Returns the live array, not a copy; writes through it skip SetDirty and the event.
        return statistics;
    }
}
