using UnityEngine;
using System.Collections;

/// <summary>
/// Batches saves: SetDirty marks a change and the loop writes at most once every 5 seconds; SaveNow
/// writes at once.
/// </summary>
public class SaveManager : Singleton<SaveManager> {

    private bool isDirty;                   // For checking whether to save or not
    private float timeBetweenChecks = 5f;   // The time between checks

    protected SaveManager()
    {
    }

    /// <summary>
    /// Start the save checks
    /// </summary>
    void Start()
    {
        StartCoroutine(SaveAtIntervals());
    }

    /// <summary>
    /// Saves the game periodically rather than every barrier destroyed.
    /// </summary>
    IEnumerator SaveAtIntervals()
    {
        while (true)
        {
            yield return new WaitForSeconds(timeBetweenChecks);

            // Save the game if ready to save.
            if (isDirty)
            {
                SaveNow();
            }

        }
    }
	
    /// <summary>
    /// Save the game if the game is closing.
    /// </summary>
    /// <param name="status">Status of the pause.</param>
	void OnApplicationPause(bool status)
    {
        // True means the app is going to the background, where it may be killed, so save
        // immediately.
        if (status == true)
        {
            SaveNow();
        }
    }

    /// <summary>
    /// Mark that the game should save.
    /// </summary>
    public void SetDirty()
    {
        isDirty = true;
    }

    /// <summary>
    /// Saves the game immediately.
    /// </summary>
    public void SaveNow()
    {
        Save();
        // Cleared after the write so a pending interval save is skipped.
        isDirty = false;
    }

	/// <summary>
	/// Save the game into persistent memory.
	/// </summary>
	void Save()
	{
        Singleton<Player>.Instance.Save();
        Singleton<Goals>.Instance.Save();
        Singleton<Statistics>.Instance.Save();
	}
}
