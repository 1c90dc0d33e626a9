using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class ZoneUI : MonoBehaviour
{
    public ZoneID unlockZoneID;
    public GameObject rightButton;
    public GameObject leftButton;

    public GameObject lockUI;
    public Text priceText;
    public int unlockPrice = 500;
    bool shaking = false;

    void Start()
    {
        ZoneSelect.OnMoveStart += DisableMoveButtons;
        ZoneSelect.OnMoveComplete += EnableMoveButtons;
        SettingsWindow.OnResetGame += UpdateUI;
        // Listen for when player completes tutorial
        if (unlockZoneID == ZoneID.Tutorial)
        {
            GameController.OnTutorialCompleted += UpdateUI;
        }

        // Set price tag on lock UI
        if (priceText != null)
        {
            // "N0" adds group separators for the current culture, e.g. 1500 shows as "1,500".
            priceText.text = unlockPrice.ToString("N0");
        }
    }

    void OnDestroy()
    {
        ZoneSelect.OnMoveStart -= DisableMoveButtons;
        ZoneSelect.OnMoveComplete -= EnableMoveButtons;
        SettingsWindow.OnResetGame -= UpdateUI;
        GameController.OnTutorialCompleted -= UpdateUI;
    }

    void OnEnable()
    {
        // Refreshes each time the screen is shown; on first enable this runs before Start
        // subscribes.
        UpdateUI();
    }

    public void UpdateUI()
    {
        if (rightButton == null)
        {
            return;
        }

        // Tutorial zone is initially always unlocked
        if (unlockZoneID == ZoneID.Tutorial)
        {
            rightButton.SetActive(true);
        }
        // Other zones are initially locked until player beats tutorial
        else
        {
            // If tutorial was complete or zone is unlocked through Orb Fragments, unlock the zone
            if (Player.Instance.UnlockedZone != ZoneID.Tutorial &&
                unlockZoneID <= Player.Instance.UnlockedZone)
            {
                // Relies on ZoneID ordering, so unlocking a later zone also unlocks every earlier
                // one.
                rightButton.SetActive(true);
                lockUI.SetActive(false);
            }
            // Otherwise lock it
            else
            {
                rightButton.SetActive(false);
                lockUI.SetActive(true);
            }
        }
    }

    private void EnableMoveButtons()
    {
        if (rightButton != null) rightButton.GetComponent<Button>().interactable = true;
        if (leftButton != null) leftButton.GetComponent<Button>().interactable = true;
    }

    private void DisableMoveButtons()
    {
        if (rightButton != null) rightButton.GetComponent<Button>().interactable = false;
        if (leftButton != null) leftButton.GetComponent<Button>().interactable = false;
    }

    public void OnUnlockButtonPressed()
    {
        // Player has enough to unlock zone
        if (Player.Instance.OrbFragments >= unlockPrice)
        {
            AudioManager.Instance.Play("UI Zone Unlock Accept", 1f, 1f);

            Player.Instance.OrbFragments -= unlockPrice;
            ZoneSelect.Instance.UpdateTopBar();
            // Must be set before UpdateUI so the lock is hidden before ZoneSelect scrolls to this
            // zone.
            Player.Instance.UnlockedZone = unlockZoneID;

            // Update UI
            UpdateUI();

            // Move to next zone (should be the unlocked zone)
            ZoneSelect.Instance.OnZoneRightButtonPressed((int)unlockZoneID);
        }

        // Player does not have enough orb fragments
        else if (!shaking)
        {
            AudioManager.Instance.Play("UI Zone Unlock Denied", 1f, 1f);

            // Play animation
            lockUI.GetComponent<RectTransform>().DOShakeAnchorPos(0.5f, 100f, 10, 90f, false, true)
                .OnComplete(ShakeComplete);
            // Set once the shake starts and cleared by ShakeComplete when the 0.5 s tween ends, so
            // presses during the shake play no extra sound and start no overlapping shake.
            shaking = true;
        }
    }

    void ShakeComplete()
    {
        shaking = false;
    }
}
