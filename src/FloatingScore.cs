/*
 * Pop-up score text that drifts upward at moveSpeed units per second while the Text fades to
 * transparent, and destroys itself after timeToLive seconds.
 */
using UnityEngine;
using UnityEngine.UI;

public class FloatingScore : MonoBehaviour
{
    public float timeToLive = 1.0f;
    public float moveSpeed = 0.1f;
    public float value = 10000;

    private Text score;
    private float timeElapsed = 0.0f;
    private RectTransform rectTransform;

    void Start()
    {
        rectTransform = GetComponent<RectTransform>();
        score = GetComponent<Text>();
        score.CrossFadeAlpha(0.0f, timeToLive, false);
        // The cast truncates toward zero, then N0 adds group separators with no decimals. For
        // example, 1234.9 shows as 1,234 in a culture using commas.
        int roundedValue = (int) value;
        score.text = roundedValue.ToString("N0");
    }

    void Update()
    {
        timeElapsed += Time.deltaTime;

        Vector3 position = rectTransform.position;
        position.y += moveSpeed * Time.deltaTime;
        rectTransform.position = position;

        if (timeElapsed >= timeToLive)
        {
            Destroy(gameObject);
        }
    }
}
