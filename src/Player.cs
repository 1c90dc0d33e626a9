/*
 * Keeps the player's saved progress in one singleton and stores it as a binary file under
 * Application.persistentDataPath: level, orb fragments, the ad flag, the unlocked zone, the review
 * flag, four zone highscores and four unlock counters. Save copies the fields into a PlayerData
 * record, which writes a header string and then each value in a fixed order. Load reads them back
 * in that same order and copies them onto the singleton only when the header matches and the file
 * is long enough. Setters and mutating methods call SaveManager.SetDirty instead of writing to
 * disk, so that manager decides when Save runs. Static events tell listeners when the score, level
 * or unlocked zone changes.
 */
using System;
using System.IO;
using UnityEngine;
using UnityEngine.SocialPlatforms;

[Serializable]
class PlayerData
{
    /// <summary>
    /// Written first by Write and checked first by Read. Changing this text makes older save files
    /// read as unrecognised, and Load then keeps the defaults.
    /// </summary>
    public const string Header = "PlayerData";

    public int level;
    public int orbFragments;
    public bool showAds;
    public int unlockedZone;
    public bool hasReviewed;
    public int zoneOneHighscore;
    public int zoneTwoHighscore;
    public int zoneThreeHighscore;
    public int zoneFourHighscore;
    public int powerUpFrequencyUnlocked;
    public int orbFragmentUpgradeUnlocked;
    public int freezeEfficiencyUnlocked;
    public int shieldDurationUnlocked;

    /// <summary>
    /// The order of these calls is the file format, and Read must read the same types in the same
    /// order. BinaryWriter writes the string with a length prefix, each int as four bytes and each
    /// bool as one byte.
    /// </summary>
    public void Write(BinaryWriter writer)
    {
        writer.Write(Header);
        writer.Write(level);
        writer.Write(orbFragments);
        writer.Write(showAds);
        writer.Write(unlockedZone);
        writer.Write(hasReviewed);
        writer.Write(zoneOneHighscore);
        writer.Write(zoneTwoHighscore);
        writer.Write(zoneThreeHighscore);
        writer.Write(zoneFourHighscore);
        writer.Write(powerUpFrequencyUnlocked);
        writer.Write(orbFragmentUpgradeUnlocked);
        writer.Write(freezeEfficiencyUnlocked);
        writer.Write(shieldDurationUnlocked);
    }

    //Returns null if the file was not written in this format
    public static PlayerData Read(BinaryReader reader)
    {
        // An empty stream returns null before ReadString could throw. A file that ends partway
        // through the record throws EndOfStreamException from one of the reads below, and Load
        // catches it.
        if (reader.BaseStream.Length == 0 || reader.ReadString() != Header)
            return null;

        PlayerData data = new PlayerData();
        data.level = reader.ReadInt32();
        data.orbFragments = reader.ReadInt32();
        data.showAds = reader.ReadBoolean();
        data.unlockedZone = reader.ReadInt32();
        data.hasReviewed = reader.ReadBoolean();
        data.zoneOneHighscore = reader.ReadInt32();
        data.zoneTwoHighscore = reader.ReadInt32();
        data.zoneThreeHighscore = reader.ReadInt32();
        data.zoneFourHighscore = reader.ReadInt32();
        data.powerUpFrequencyUnlocked = reader.ReadInt32();
        data.orbFragmentUpgradeUnlocked = reader.ReadInt32();
        data.freezeEfficiencyUnlocked = reader.ReadInt32();
        data.shieldDurationUnlocked = reader.ReadInt32();
        return data;
    }
}

/// <summary>
/// Holds the live progress values that PlayerData only carries to and from disk. Every field that
/// Save writes must also be restored in Load and cleared in ResetSaveData.
/// </summary>
public class Player : Singleton<Player>
{
    //Tutorial power up unlocks
    private int powerUpFrequencyUnlocked;
    private int orbFragmentUpgradeUnlocked;
    private int freezeEfficiencyUnlocked;
    private int shieldDurationUnlocked;
    private int orbFragments = 0;
    private bool hasReviewed = false;
    private string saveFilePath;

    private bool showAds = true;
    
    private int level = 1;
    private int maxLevel = 10;
    private ZoneID unlockedZone = ZoneID.Tutorial;

    private string[] ranks = { "Rookie", "Pro", "Expert", "Veteran", "Neo Master" };
    /// <summary>
    /// Indexed by the zone ID cast to int, so only zone values 0 to 3 fit. GetHighScore and
    /// SetHighScore return before indexing when the zone is Tutorial.
    /// </summary>
    private int[] highscores = new int[4];

    public delegate void SimpleDelegate();
	/// <summary>
	/// These events are static, so subscribers don't need an instance. Each one is raised only
	/// after a null check, which means it is safe to raise with no listeners.
	/// </summary>
	public static event SimpleDelegate OnScoreChanged,
        OnLevelChanged,
        OnUnlockZone;
	
	/// <summary>
	/// The constructor is protected, so code outside this class and its subclasses can't create a
	/// Player with new.
	/// </summary>
	protected Player()
	{
	}

    public bool ShowAds
    {
        get
        {
            return this.showAds;
        }
    }

    /// <summary>
    /// Only clears the flag and marks data dirty. The change reaches disk when Save next runs.
    /// </summary>
    public void NoAdsPurchased()
    {
        showAds = false;
        Singleton<SaveManager>.Instance.SetDirty();
    }

    public int PowerUpFrequencyUnlocked
    {
        get
        {
            return this.powerUpFrequencyUnlocked;
        }

        set
        {
            this.powerUpFrequencyUnlocked = value;
            Singleton<SaveManager>.Instance.SetDirty();
        }
    }

    public int OrbFragmentUpgradeUnlocked
    {
        get
        {
            return this.orbFragmentUpgradeUnlocked;
        }

        set
        {
            this.orbFragmentUpgradeUnlocked = value;
            Singleton<SaveManager>.Instance.SetDirty();
        }
    }

    public int FreezeEfficiencyUnlocked
    {
        get
        {
            return this.freezeEfficiencyUnlocked;
        }

        set
        {
            this.freezeEfficiencyUnlocked = value;
            Singleton<SaveManager>.Instance.SetDirty();
        }
    }

    public int ShieldDurationUnlocked
    {
        get
        {
            return this.shieldDurationUnlocked;
        }

        set
        {
            this.shieldDurationUnlocked = value;
            Singleton<SaveManager>.Instance.SetDirty();
        }
    }

    public int MaxLevel()
    {
        return maxLevel;
    }

    public int OrbFragments
    {
        get
        {
            return this.orbFragments;
        }

        set
        {
            this.orbFragments = value;
            Singleton<SaveManager>.Instance.SetDirty();
        }
    }
	
    public ZoneID UnlockedZone
	{
        get
        {
            return this.unlockedZone;
        }

        set
        {
            this.unlockedZone = value;
            Singleton<SaveManager>.Instance.SetDirty();

            // Raised on every assignment, even when the zone is unchanged.
            if (OnUnlockZone != null)
                OnUnlockZone();
        }
	}

    public bool HasReviewed
    {
        get
        {
            return this.hasReviewed;
        }

        set
        {
            this.hasReviewed = value;
            Singleton<SaveManager>.Instance.SetDirty();
        }
    }
	
    //This will return the player's rank
    public string GetRank()
    {
        // Thresholds by level: 1 gives Rookie, 2 to 4 give Pro, 5 to 9 give Expert, 10 to 19 give
        // Veteran, and 20 or more give Neo Master. CompletedLevel stops at maxLevel, which is 10,
        // so through that method the rank goes no higher than Veteran.
        if(this.level < 2)
        {
            return this.ranks[0];
        }
        else if(this.level < 5)
        {
            return this.ranks[1];
        }
        else if(this.level < 10)
        {
            return this.ranks[2];
        }
        else if(this.level < 20)
        {
            return this.ranks[3];
        }
        else
        {
            return this.ranks[4];
        }
    }
	
	public int Level
	{
		get 
		{
			return this.level;
		}
	}

    public void CompletedLevel()
    {
        // Clamped at maxLevel. At level 10 a further call leaves the level at 10 but still marks
        // data dirty and raises OnLevelChanged.
        this.level = Mathf.Min(this.level + 1, this.maxLevel);
        Singleton<SaveManager>.Instance.SetDirty();
        
        if (OnLevelChanged != null)
            OnLevelChanged();
    }

    void Awake()
    {
        // Set in Awake because Unity runs Awake before OnEnable on the same object, and OnEnable
        // calls Load, which needs this path.
        saveFilePath = Application.persistentDataPath + "/player.dat";

        for (int i = 0; i < 4; i++)
        {
            this.highscores[i] = 0;
        }
        
    }

    void OnEnable()
    {
        Load();
    }

    /// <summary>
    /// Removes the file and then resets the fields in memory. ResetSaveData marks the data dirty,
    /// so SaveManager now treats the defaults as unsaved.
    /// </summary>
    public void DeleteSave()
    {
        if (File.Exists(saveFilePath))
            File.Delete(saveFilePath);

        ResetSaveData();
    }

    private void ResetSaveData()
    {
        this.hasReviewed = false;
        this.level = 1;
        this.orbFragments = 0;
        this.showAds = true;
        this.unlockedZone = ZoneID.Tutorial;

        this.highscores[0] = 0;
        this.highscores[1] = 0;
        this.highscores[2] = 0;
        this.highscores[3] = 0;

        this.powerUpFrequencyUnlocked = 0;
        this.freezeEfficiencyUnlocked = 0;
        this.shieldDurationUnlocked = 0;
        this.OrbFragmentUpgradeUnlocked = 0;

        Singleton<SaveManager>.Instance.SetDirty();
    }

    /// <summary>
    /// File.Create creates the file or truncates an existing one. Closing the writer also closes
    /// the FileStream underneath it.
    /// </summary>
    public void Save()
    {
        FileStream file = File.Create(saveFilePath);
        BinaryWriter writer = new BinaryWriter(file);

        PlayerData data = new PlayerData();
        data.hasReviewed = this.hasReviewed;
        data.level = this.level;
        data.orbFragments = this.orbFragments;
        data.showAds = this.showAds;
        data.unlockedZone = (int)this.unlockedZone;
        data.zoneOneHighscore = this.highscores[0];
        data.zoneTwoHighscore = this.highscores[1];
        data.zoneThreeHighscore = this.highscores[2];
        data.zoneFourHighscore = this.highscores[3];
        data.powerUpFrequencyUnlocked = this.powerUpFrequencyUnlocked;
        data.orbFragmentUpgradeUnlocked = this.orbFragmentUpgradeUnlocked;
        data.freezeEfficiencyUnlocked = this.freezeEfficiencyUnlocked;
        data.shieldDurationUnlocked = this.shieldDurationUnlocked;

        data.Write(writer);
        writer.Close();
    }

    /// <summary>
    /// With no file, or with a file Read rejects, the fields keep their current values. On first
    /// run these are the initializer defaults. Load raises no events and doesn't mark data dirty.
    /// </summary>
    public void Load()
    {
        if (File.Exists(saveFilePath))
        {
            //Load the file
            FileStream file = File.Open(saveFilePath, FileMode.Open);
            BinaryReader reader = new BinaryReader(file);
            PlayerData data;
            try
            {
                data = PlayerData.Read(reader);
            }
            catch (EndOfStreamException)
            {
                data = null;
            }
            // The reader is closed before the null check, so the file is released on both paths.
            reader.Close();

            // An unrecognised or cut-short file leaves the defaults in place.
            if (data == null)
                return;

            this.hasReviewed = data.hasReviewed;
            this.level = data.level;
            this.orbFragments = data.orbFragments;
            this.showAds = data.showAds;
            // An int cast to an enum is not checked, so any stored number becomes a ZoneID.
            this.unlockedZone = (ZoneID)data.unlockedZone;
            this.highscores[0] = data.zoneOneHighscore;
            this.highscores[1] = data.zoneTwoHighscore;
            this.highscores[2] = data.zoneThreeHighscore;
            this.highscores[3] = data.zoneFourHighscore;
            this.powerUpFrequencyUnlocked = data.powerUpFrequencyUnlocked;
            this.orbFragmentUpgradeUnlocked = data.orbFragmentUpgradeUnlocked;
            this.freezeEfficiencyUnlocked = data.freezeEfficiencyUnlocked;
            this.shieldDurationUnlocked = data.shieldDurationUnlocked;
        }
    }

    /// <summary>
    /// Only ScoreType.Alltime reads the array. Today, any other type, and the Tutorial zone all
    /// return 0.
    /// </summary>
    public int GetHighScore(ZoneID zoneID, ScoreType scoreType)
    {
        if (zoneID == ZoneID.Tutorial)
            return 0;

        int score = 0;
        switch(scoreType)
        {
            case ScoreType.Alltime:
                score = this.highscores[(int)zoneID];
                break;
            case ScoreType.Today:
                break;
            default:
                break;
        }

        return score;
    }

    public void SetHighScore(ZoneID zoneID, int score)
    {
        if (zoneID == ZoneID.Tutorial)
            return;

        bool scoreHasChanged = false;

        // The comparison is >=, so an equal score also counts. With a stored 500, a score of 500
        // is reported to GameCenter and raises OnScoreChanged; a score of 400 does neither.
        if (score >= this.highscores[(int)zoneID])
        {
            highscores[(int)zoneID] = score;
            Singleton<GameCenter>.Instance.ReportScore(zoneID, score);
            scoreHasChanged = true;
        }

        if (scoreHasChanged) //Only if at least one of the highscores changed
        {
            //Notification event for UI
            if (OnScoreChanged != null)
                OnScoreChanged();
        }

        // Runs whether or not a highscore changed.
        Singleton<SaveManager>.Instance.SetDirty();
    }
}
