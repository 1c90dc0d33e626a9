using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;


/// <summary>
/// At enable, slides the current goals in, holds them, then slides them out.
/// </summary>
public class GoalsInGameUI : MonoBehaviour {

    public Text[] goals;

    RectTransform rectTransform;
    float moveInTime = 1.0f;
    float stayTime = 2.75f;
    float moveOutTime = 0.25f;
    Vector2 onScreenPosition = new Vector2 (-210.0f, -166.0f);
    Vector2 offScreenPosition = new Vector2 (201.0f, -166.0f);

    //-------------------------------------
    // OnEnable (Private)
    //-------------------------------------
    void OnEnable () {
        rectTransform = GetComponent<RectTransform> ();

        // Check whether player level is max, i.e. has no more goals
        if (Player.Instance.Level == Player.Instance.MaxLevel ()) {
            // Move UI off screen
            rectTransform.anchoredPosition = offScreenPosition;
            return;
        }

        // Set goals
        for (int i = 0; i < 3; i++) {
            GoalInfo goalInfo = Goals.Instance.GetGoalInfo (i + 1);
            if (goalInfo == null) {
                // Something went wrong - just exit
                return;
            }

            // Goal completed
            if (goalInfo.Completed) {
                // Completed goals show dimmed to 0.35 alpha.
                Color color = goals[i].color;
                color.a = 0.35f;
                goals[i].color = color;
                goals[i].text = goalInfo.Description;
            }
            // Goal NOT completed
            else {
                Color color = goals[i].color;
                color.a = 1.0f;
                goals[i].color = color;
                goals[i].text = goalInfo.Description;
            }
        }

        // Move onto screen
        rectTransform.anchoredPosition = offScreenPosition;
        rectTransform.DOAnchorPos (onScreenPosition, moveInTime). SetEase (Ease.OutSine);
        // The delay is moveInTime + stayTime = 3.75 s, so slide-out starts after slide-in has
        // finished and the hold has elapsed.
        rectTransform.DOAnchorPos (offScreenPosition, moveOutTime).SetDelay (moveInTime + stayTime).SetEase (Ease.Linear);
    }
}
