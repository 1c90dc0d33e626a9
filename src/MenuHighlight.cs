using UnityEngine;
using DG.Tweening;

public class MenuHighlight : MonoBehaviour {

    float moveTime = 0.5f;

    //-------------------------------------
    // ChangeTarget (Public)
    // Move to new window button
    //-------------------------------------
    public void ChangeTarget (Transform target) {
        // Moves in world space. Each call starts a new tween; an earlier one is not killed.
        this.transform.DOMove (target.position, moveTime);
    }
}
