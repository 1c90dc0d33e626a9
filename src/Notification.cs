/*
 * Shows one short on-screen text message. Activate hides the text and puts it back at its start
 * offset. It then runs a DOTween sequence that slides the text up while fading it in, holds it,
 * fades it out and finally calls End. The activated flag stays true from Activate until End, so
 * NotificationManager can queue messages meanwhile.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class Notification : MonoBehaviour
{
    private Text message;
    private RectTransform rectTransform;
    private bool activated;

    /// <summary>
    /// Rest offset is 70 units below the final anchored position of y = 0. The Vector3 converts
    /// implicitly to Vector2, which drops z.
    /// </summary>
    private Vector2 startPosition = new Vector3(0, -70.0f);

    private float moveUpTime = 0.5f;
    /// <summary>
    /// Hold between fade-in and fade-out, so one message stays visible for 0.5 + 2 + 0.5 = 3
    /// seconds.
    /// </summary>
    private float waitTime = 2.0f;
    private float fadeTime = 0.5f;

    public bool IsActivated()
    {
        return activated;
    }

    private void Start()
    {
        message = GetComponent<Text>();
        rectTransform = GetComponent<RectTransform>();
        // Reset uses the two component references, so it must run after they are fetched.
        Reset();
    }

    public void SetMessage(string message, Color colour)
    {
        this.message.text = message;
        this.message.color = colour;
    }

    private void Reset()
    {
        // Only alpha is zeroed, so the colour set by SetMessage survives the reset.
        Color col = message.color;
        col.a = 0.0f;
        message.color = col;

        rectTransform.anchoredPosition = startPosition;
    }

    public void Activate()
    {
        Reset();
        activated = true;

        Sequence sequence = DOTween.Sequence();

        sequence.Append(rectTransform.DOAnchorPosY(0.0f, moveUpTime).SetEase(Ease.OutBack));
        // Join runs the fade alongside the move appended just before it, both over moveUpTime.
        sequence.Join(message.DOFade(1.0f, moveUpTime));
        sequence.AppendInterval(waitTime);
        sequence.Append(message.DOFade(0.0f, fadeTime));
        sequence.AppendCallback(End);
    }

    private void End()
    {
        activated = false;
        // The flag is cleared first because OnNotificationEnd only shows the next message when
        // IsActivated is false.
        NotificationManager.Instance.OnNotificationEnd();
    }
}
