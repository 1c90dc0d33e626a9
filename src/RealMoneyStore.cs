using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Store window for real-money items: starts purchases through Purchaser and grants what Purchaser
/// reports as bought.
/// </summary>
public class RealMoneyStore : Singleton<RealMoneyStore>
{
    public delegate void SimpleDelegate();
    /// <summary>
    /// Static, raised after orbs from a pack have been added.
    /// </summary>
    public static event SimpleDelegate OnPurchaseCompleted;

    public Text orbCount;                   // How many orbs the player has left
    public GameObject noAdsButton;          // The button to hide
    public Text noAdsPrice;                 // The location to put the price for the no ads IAP
    public Text smallOrbsPrice;             // Small Orbs button price text
    public Text mediumOrbsPrice;            // Medium Orbs button price text
    public Text largeOrbPrice;              // Large Orbs button price text
    public Text hugeOrbsPrice;              // Huge Orbs button prics text

    /// <summary>
    /// Indexed 0 to 3 for small to huge; OnStoreButtonPressed uses the same button ids.
    /// </summary>
    private int[] fragBuyAmounts = { 500, 3000, 7500, 20000 };  // The amounts of orbs the player gets

    protected RealMoneyStore()
    {
    }

    // Function for buttons to use for no ads
    public void OnNoAdsButtonPressed()
    {
        // Play UI Click
        Singleton<AudioManager>.Instance.Play("UI Store Buy Button Click", 1f, 1f);

        // Begin the purchase
        Singleton<Purchaser>.Instance.BuyNoAds();
    }

    // Actually receiving the no ads purchase
    public void OnNoAdsPurchased()
    {
        // Disable the ads permanently
        Singleton<Player>.Instance.NoAdsPurchased();

        // Update the UI
        noAdsButton.SetActive(false);

        // Save Immediately
        Singleton<SaveManager>.Instance.SaveNow();
    }

    public void OnSmallOrbsPurchased()
    {
        OrbsPurchased(fragBuyAmounts[0]);
    }

    public void OnMediumOrbsPurchased()
    {
        OrbsPurchased(fragBuyAmounts[1]);
    }

    public void OnLargeOrbsPurchased()
    {
        OrbsPurchased(fragBuyAmounts[2]);
    }

    public void OnHugeOrbsPurchased()
    {
        OrbsPurchased(fragBuyAmounts[3]);
    }

    /// <summary>
    /// Order: grant, refresh the label, notify listeners, then save at once so the grant persists
    /// after Purchaser reports the purchase Complete.
    /// </summary>
    void OrbsPurchased(int amount)
    {
        // Purchase Completed
        // Give the player the new orbs
        Singleton<Player>.Instance.OrbFragments += amount;
        UpdateOrbCount();

        // The event is null when nothing has subscribed.
        if (OnPurchaseCompleted != null)
        {
            OnPurchaseCompleted();
        }

        // Save Immediately
        Singleton<SaveManager>.Instance.SaveNow();
    }

    void Start()
    {
        // Update the orb count after resetting the game
        SettingsWindow.OnResetGame += UpdateOrbCount;
        // Store is a separate class; its purchases also refresh this label.
        Store.OnPurchaseCompleted += UpdateOrbCount;
    }

    /// <summary>
    /// Display the current amount of orbs.
    /// </summary>
    void OnEnable()
    {
        // Runs on each opening, so the count and prices are re-read; prices replace "Buy" once the
        // store has initialized.
        UpdateOrbCount();

        // Hide the no ads button if they have already purchased it
        if (!Singleton<Player>.Instance.ShowAds)
        {
            noAdsButton.SetActive(false);
        }

        // Get the prices for non-consumable items
        noAdsPrice.text = Singleton<Purchaser>.Instance.GetPriceForItem(Purchaser.kProductIDNoAds);
        smallOrbsPrice.text = Singleton<Purchaser>.Instance.GetPriceForItem(Purchaser.kProductIDSmallOrbs);
        mediumOrbsPrice.text = Singleton<Purchaser>.Instance.GetPriceForItem(Purchaser.kProductIDMediumOrbs);
        largeOrbPrice.text = Singleton<Purchaser>.Instance.GetPriceForItem(Purchaser.kProductIDLargeOrbs);
        hugeOrbsPrice.text = Singleton<Purchaser>.Instance.GetPriceForItem(Purchaser.kProductIDHugeOrbs);
    }

    /// <summary>
    /// Updates the displayed orb count.
    /// </summary>
    void UpdateOrbCount()
    {
        // "N0" adds group separators and no decimals, e.g. 20000 shows as 20,000 under an English
        // culture.
        orbCount.text = Singleton<Player>.Instance.OrbFragments.ToString("N0");
    }

    /// <summary>
    /// Called by the orb buttons to purchase orbs.
    /// </summary>
    /// <param name="buttonID">The button that was clicked.</param>
    public void OnStoreButtonPressed(int buttonID)
    {
        // Play UI Click
        Singleton<AudioManager>.Instance.Play("UI Store Buy Button Click", 1f, 1f);

        // Ids outside 0 to 3 do nothing beyond the click sound.
        switch (buttonID)
        {
            case 0:
                Singleton<Purchaser>.Instance.BuySmallOrbs();
                break;
            case 1:
                Singleton<Purchaser>.Instance.BuyMediumOrbs();
                break;
            case 2:
                Singleton<Purchaser>.Instance.BuyLargeOrbs();
                break;
            case 3:
                Singleton<Purchaser>.Instance.BuyHugeOrbs();
                break;
            default:
                break;
        }
    }
}
