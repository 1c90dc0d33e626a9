/*
 * Sells four upgrades, each with five levels, paid for in the player's orb fragments. Each button
 * handler uses the player's current level for that upgrade as an index into the matching cost
 * array. On success it deducts the cost, raises the level, refreshes the display through
 * SetupStore, plays a sound and raises OnPurchaseCompleted; if the player can't afford it, the
 * button shakes. SetupStore redraws the orb count, the level indicators and the next price of all
 * four upgrades from the player's stored values, and runs on Start and on every enable. The orb
 * count also refreshes on real-money purchases and game resets.
 */
using UnityEngine.UI;
using UnityEngine;

public class Store : Singleton<Store>
{
    protected Store() { } // guarantee this will be always a singleton only - can't use the constructor!


    public GameObject powerUpFrequency;
    public StoreButton powerUpFrequencyButton;
    public GameObject orbFragmentUpgrade;
    public StoreButton orbFragmentUpgradeButton;
    public GameObject freezeEfficiency;
    public StoreButton freezeEfficiencyButton;
    public GameObject shieldDuration;
    public StoreButton shieldDurationButton;
    public Text orbCount;
    public delegate void SimpleDelegate();

    /// <summary>
    /// Static, so listeners can follow purchases without holding a Store reference; it is raised
    /// only after a successful upgrade purchase.
    /// </summary>
    public static event SimpleDelegate OnPurchaseCompleted;

    /// <summary>
    /// Entry i is the price of going from level i to i+1, so each array needs five entries to match
    /// the cap of 5 used in the handlers and in SetupStore.
    /// </summary>
    private int[] powerUpFrequencyCost = new int[] { 100, 250, 500, 1000, 2000 };
    private int[] orbFragmentUpgradeCost = new int[] { 150, 300, 600, 1200, 2400 };
    private int[] freezeEfficiencyCost = new int[] { 200, 400, 800, 1600, 3200 };
    private int[] shieldDurationCost = new int[] { 250, 500, 1000, 2000, 4000 };

    private void Start()
    {
        SetupStore();

        RealMoneyStore.OnPurchaseCompleted += UpdateOrbCount;
        SettingsWindow.OnResetGame += UpdateOrbCount;

    }

    /// <summary>
    /// Redraws on each activation so the store reflects fragments and levels changed while it was
    /// hidden; on first activation Unity calls OnEnable before Start, so SetupStore runs twice
    /// then.
    /// </summary>
    private void OnEnable()
    {
        SetupStore();
    }

    private void UpdateOrbCount()
    {
        // N0 gives a whole number with the current culture's group separators, for example 12345
        // shows as 12,345 in English cultures.
        orbCount.text = Singleton<Player>.Instance.OrbFragments.ToString("N0");
    }

    public void OnPowerUpFrequencyButtonPressed()
    {
        // At level 5 a press is ignored silently, with no shake; by then the button shows its
        // fully upgraded panel.
        if (Singleton<Player>.Instance.PowerUpFrequencyUnlocked < 5)
        {
            // Example: at level 2 with 600 fragments the price is 500, leaving 100 fragments and
            // level 3, whose next shown price is 1000.
            if (Singleton<Player>.Instance.OrbFragments >= powerUpFrequencyCost[Singleton<Player>.Instance.PowerUpFrequencyUnlocked])
            {
                Singleton<Player>.Instance.OrbFragments -= powerUpFrequencyCost[Singleton<Player>.Instance.PowerUpFrequencyUnlocked];
                Singleton<Player>.Instance.PowerUpFrequencyUnlocked++;
                // SetupStore comes after the level increment so the button shows the new
                // indicators and the next level's price.
                SetupStore();
                Singleton<AudioManager>.Instance.Play("UI Store Buy Button Click", 1.0f, 1.0f);
                if (OnPurchaseCompleted != null)
                {
                    OnPurchaseCompleted.Invoke();
                }
            }
            else
            {
                powerUpFrequencyButton.Shake();
            }
        }
    }

    public void OnOrbFragmentUpgradeButtonPressed()
    {
        if (Singleton<Player>.Instance.OrbFragmentUpgradeUnlocked < 5)
        {
            if (Singleton<Player>.Instance.OrbFragments >= orbFragmentUpgradeCost[Singleton<Player>.Instance.OrbFragmentUpgradeUnlocked])
            {
                Singleton<Player>.Instance.OrbFragments -= orbFragmentUpgradeCost[Singleton<Player>.Instance.OrbFragmentUpgradeUnlocked];
                Singleton<Player>.Instance.OrbFragmentUpgradeUnlocked++;
                SetupStore();
                Singleton<AudioManager>.Instance.Play("UI Store Buy Button Click", 1.0f, 1.0f);
                if (OnPurchaseCompleted != null)
                {
                    OnPurchaseCompleted.Invoke();
                }
            }
            else
            {
                orbFragmentUpgradeButton.Shake();
            }
        }
    }

    public void OnFreezeEfficiencyButtonPressed()
    {
        if (Singleton<Player>.Instance.FreezeEfficiencyUnlocked < 5)
        {
            if (Singleton<Player>.Instance.OrbFragments >= freezeEfficiencyCost[Singleton<Player>.Instance.FreezeEfficiencyUnlocked])
            {
                Singleton<Player>.Instance.OrbFragments -= freezeEfficiencyCost[Singleton<Player>.Instance.FreezeEfficiencyUnlocked];
                Singleton<Player>.Instance.FreezeEfficiencyUnlocked++;
                SetupStore();
                Singleton<AudioManager>.Instance.Play("UI Store Buy Button Click", 1.0f, 1.0f);
                if (OnPurchaseCompleted != null)
                {
                    OnPurchaseCompleted.Invoke();
                }
            }
            else
            {
                freezeEfficiencyButton.Shake();
            }
        }
    }

    public void OnShieldDurationButtonPressed()
    {
        if (Singleton<Player>.Instance.ShieldDurationUnlocked < 5)
        {
            if (Singleton<Player>.Instance.OrbFragments >= shieldDurationCost[Singleton<Player>.Instance.ShieldDurationUnlocked])
            {
                Singleton<Player>.Instance.OrbFragments -= shieldDurationCost[Singleton<Player>.Instance.ShieldDurationUnlocked];
                Singleton<Player>.Instance.ShieldDurationUnlocked++;
                SetupStore();
                Singleton<AudioManager>.Instance.Play("UI Store Buy Button Click", 1.0f, 1.0f);
                if (OnPurchaseCompleted != null)
                {
                    OnPurchaseCompleted.Invoke();
                }
            }
            else
            {
                shieldDurationButton.Shake();
            }
        }
    }

    private void SetupStore()
    {
        UpdateOrbCount();

        powerUpFrequencyButton.SetIndicatorsOn(Singleton<Player>.Instance.PowerUpFrequencyUnlocked);
        // The price is set only below level 5, since index 5 is past the end of the five-entry
        // cost arrays; at 5 the button shows its fully upgraded panel instead.
        if (Singleton<Player>.Instance.PowerUpFrequencyUnlocked < 5)
        {
            powerUpFrequencyButton.SetPrice(powerUpFrequencyCost[Singleton<Player>.Instance.PowerUpFrequencyUnlocked]);
        }

        orbFragmentUpgradeButton.SetIndicatorsOn(Singleton<Player>.Instance.OrbFragmentUpgradeUnlocked);
        if (Singleton<Player>.Instance.OrbFragmentUpgradeUnlocked < 5)
        {
            orbFragmentUpgradeButton.SetPrice(orbFragmentUpgradeCost[Singleton<Player>.Instance.OrbFragmentUpgradeUnlocked]);
        }

        freezeEfficiencyButton.SetIndicatorsOn(Singleton<Player>.Instance.FreezeEfficiencyUnlocked);
        if (Singleton<Player>.Instance.FreezeEfficiencyUnlocked < 5)
        {
            freezeEfficiencyButton.SetPrice(freezeEfficiencyCost[Singleton<Player>.Instance.FreezeEfficiencyUnlocked]);
        }

        shieldDurationButton.SetIndicatorsOn(Singleton<Player>.Instance.ShieldDurationUnlocked);
        if (Singleton<Player>.Instance.ShieldDurationUnlocked < 5)
        {
            shieldDurationButton.SetPrice(shieldDurationCost[Singleton<Player>.Instance.ShieldDurationUnlocked]);
        }
    }
}
