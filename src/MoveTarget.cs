/*
 * When this object's collider is clicked or tapped, it moves the green orb here and then tells the
 * tutorial.
 */
using UnityEngine;

public class MoveTarget : MonoBehaviour {

	//-------------------------------------
	// OnMouseDown (Private)
	//-------------------------------------
	void OnMouseDown() {
        OrbController.Instance.MoveGreenOrbTo (this.transform.position);

        TutorialController.Instance.MoveTargetTapped ();
    }
}
