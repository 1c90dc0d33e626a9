/*
 * Fades the title screen in from black. On the first tap after that fade ends, it fades out the
 * title and its outline, then moves NeoDuoController to ZoneSelect and deactivates itself.
 */
using DG.Tweening;
using UnityEngine.UI;
using UnityEngine;

public class Titlescreen : Singleton<Titlescreen>
{
    protected Titlescreen() { } // guarantee this will be always a singleton only - can't use the constructor!

    public Image black;
    public CanvasGroup titleGroup;
    public NicerOutline titleOutline;

    private bool alreadyTapped;
    private bool fadeInCompleted;

    private float waitBeforeFadeIn = 1.0f;
    private float fadeInTime = 1.0f;
    private float fadeOutTime = 2.0f;

    private void Start()
    {
        Sequence sequence = DOTween.Sequence();
        sequence.AppendInterval(waitBeforeFadeIn);
        // One second of black, then one second fading it out; only after that does the callback
        // allow taps.
        sequence.Append(black.DOFade(0, fadeInTime).SetEase(Ease.InSine));
        sequence.AppendCallback(TitleFadeInCompleted);
    }

    public void OnTitleScreenTap()
    {
        if (!alreadyTapped && fadeInCompleted)
        {
            alreadyTapped = true;
            // The outline fades over half the 2 s title fade, after which its component is
            // disabled.
            DOTween.ToAlpha(() => titleOutline.effectColor, x => titleOutline.effectColor = x, 0, fadeOutTime * 0.5f).OnComplete(DisableOutline);

            Sequence sequence = DOTween.Sequence();
            sequence.Append(titleGroup.DOFade(0, fadeOutTime));
            sequence.AppendCallback(TitleFadeOutCompleted);
        }
    }

    private void DisableOutline()
    {
        titleOutline.enabled = false;
    }

    private void TitleFadeInCompleted()
    {
        fadeInCompleted = true;
    }

    private void TitleFadeOutCompleted()
    {
        Singleton<NeoDuoController>.Instance.ChangeState(NeoDuoState.ZoneSelect);
        gameObject.SetActive(false);
    }
}
