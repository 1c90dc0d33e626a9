/*
 * Shows one upgrade's level as green indicators and its next price, swaps to a fully upgraded
 * panel at level 5, and shakes with a denied sound when asked.
 */
using DG.Tweening;
using UnityEngine.UI;
using UnityEngine;

public class StoreButton : MonoBehaviour
{
    public Image[] indicators;
    public Text price;
    public GameObject upgradePanel;
    public GameObject fullyUpgradedPanel;
    private bool shaking;

    private Color activatedColour = Color.green;

    public void SetIndicatorsOn(int number)
    {
        for (int i = 0; i < number; i++)
        {
            indicators[i].color = activatedColour;
        }

        if (number == 5)
        {
            Debug.Log(number);
            upgradePanel.SetActive(false);
            fullyUpgradedPanel.SetActive(true);
        }
    }

    public void SetPrice(int price)
    {
        this.price.text = price.ToString("N0");
    }

    public void Shake()
    {
        // The flag, cleared by the tween's OnComplete, blocks overlapping shakes and repeated
        // sounds during the half-second shake.
        if (!shaking)
        {
            Singleton<AudioManager>.Instance.Play("UI Zone Unlock Denied", 1.0f, 1.0f);
            GetComponent<RectTransform>().DOShakeAnchorPos(0.5f, 25, 10, 90).OnComplete(ShakeComplete);
            shaking = true;
        }
    }

    private void ShakeComplete()
    {
        shaking = false;
    }
}
