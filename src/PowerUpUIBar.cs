using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class PowerUpUIBar : MonoBehaviour
{
    public Image foregroundBar;         // The colour indicator bar
    public Image icon;                  // The icon describing the power-up

    private float startWidth = 292.0f;  // The starting width of the bar

    void Start()
    {
    }

    /// <summary>
    /// Setup the power-up bar for what is about to be activated
    /// </summary>
    public void Setup(Color colour, Sprite sprite)
    {
        // Set the bar and icon to the power-up's colour
        foregroundBar.color = colour;
        icon.sprite = sprite;
        icon.color = colour;
    }

    /// <summary>
    /// Animate the bar for however long the power-up will be active
    /// </summary>
    public void StartAnimation(float time)
    {
        // Perform the animation
        RectTransform rect = foregroundBar.gameObject.GetComponent<RectTransform>();
        // The bar is reset to its full 292 width before tweening, so a new power-up restarts from
        // full even mid-animation.
        Vector2 originalSize = rect.sizeDelta;
        originalSize.x = startWidth;
        rect.sizeDelta = originalSize;

        // Shrinks only the width to 0 over time seconds; height is kept.
        rect.DOSizeDelta(new Vector2(0.0f, originalSize.y), time);
    }
}
