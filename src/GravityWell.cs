using UnityEngine;

public class GravityWell : MonoBehaviour {
    public float speed = 0.1f;

    //--------------------------------------
    // OnTriggerStay2D (Private)
    // Called from physics engine (needs box collider and rigidbody) attracts whatever goes into it
    //--------------------------------------
    void OnTriggerStay2D (Collider2D collider) {
        // Pickups with this tag are not pulled in.
        if (collider.tag == "PowerUp Pickup") {
            return;
        }

        // Get the direction to go
        Vector3 pos = collider.gameObject.transform.position;
        Vector3 direction = this.transform.position - pos;
        direction.z = 0.0f;

        // Make sure we don't call normalize with a zero vector, as normalize can  
        // return NaN if given a zero vector, and it can put the position of our object to NaN
        float lengthSquared = direction.sqrMagnitude;
        // The limit is on the squared length: 0.0001 means objects within 0.01 units of the centre
        // get no force.
        if (lengthSquared > 0.0001f) {
            // Attract                                 
            Rigidbody2D rb = collider.gameObject.GetComponent<Rigidbody2D> ();
            // The force has a constant size (speed) at any distance inside the trigger.
            rb.AddForce (speed * direction.normalized);
        }
    }
}
