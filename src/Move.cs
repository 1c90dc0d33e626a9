/*
 * Tweens this object's local position with an out-quart ease and, if a CanvasGroup is present,
 * fades it over the same time.
 */
using UnityEngine;
using DG.Tweening;

public class Move : MonoBehaviour {

    CanvasGroup canvasGroup;

    //-------------------------------------
    // Start (Private)
    //-------------------------------------
    void Start () {
        canvasGroup = GetComponent<CanvasGroup>();
    }

    //-------------------------------------
    // MoveTo (Public)
    //-------------------------------------
    public void MoveTo (Vector3 position, float time, float targetAlpha) {
        this.transform.DOLocalMove (position, time).SetEase(Ease.OutQuart);
        // The group is looked up in Start, so a call made before Start runs moves the object
        // without fading it.
        if (canvasGroup != null) {
            canvasGroup.DOFade (targetAlpha, time);
        }
    }
}
