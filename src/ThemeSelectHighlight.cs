/*
 * Pulses the attached Image's alpha to 0.5 and back forever, each leg taking half a second.
 */
using DG.Tweening;
using UnityEngine.UI;
using UnityEngine;

public class ThemeSelectHighlight : MonoBehaviour
{

    private Image image;
    private float fadeTime = 0.5f;

    private void Start()
    {
        image = GetComponent<Image>();
        image.DOFade(0.5f, fadeTime).SetLoops(-1, LoopType.Yoyo);
    }
}
