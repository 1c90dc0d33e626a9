/*
 * Handles a body bouncing off one of the arena walls. It counts a wall bounce, ripples the vector
 * grid with a force scaled by impact speed, and spawns a bounce particle effect placed on the wall
 * that was hit. The caller passes the collision, the contact transform and the impact speed, and
 * Start must have run first so the grid and game controller references are set. The effect takes
 * the current game colour at half alpha, and a second, smaller grid force is applied at the wall
 * point.
 */
using UnityEngine;

public class GridController : MonoBehaviour {

    VectorGrid vectorGrid;
    GameController gameController;
    public Transform gameParent;

    public GameObject bouncePS;

    public float bounceForce = 1.0f;
    public float bounceRadius = 4.0f;

    /// <summary>
    /// Impact speed at or above which the ripple uses the full bounceForce; slower hits scale it
    /// down linearly.
    /// </summary>
    public float fullForceVelocityMagnitude = 5.0f;

    //-------------------------------------
    // Start (Private)
    //-------------------------------------
    void Start () {
        vectorGrid = GetComponent<VectorGrid> ();
        // The controller is found by the scene object name "Game Controller", so renaming that
        // object breaks this lookup.
        gameController = GameObject.Find ("Game Controller").GetComponent<GameController> ();
    }

    //-------------------------------------
    // CollisionOccurred (Public)
    //-------------------------------------
    public void CollisionOccurred (Collision2D other, Transform location, float velocityMagnitude) {
        Statistics.Instance.AddToStatistic (Statistic.WallBounces, 1);

        // Work out force to apply
        float forceMultipler = velocityMagnitude / fullForceVelocityMagnitude;
        // Clamp to zero-one range
        forceMultipler = Mathf.Clamp01 (forceMultipler);
        // Example with the defaults: a hit at speed 2.5 gives 2.5 / 5 = 0.5, so a force of 0.5
        // over radius 4. A hit at speed 10 clamps to 1.
        vectorGrid.AddGridForce (location.position, forceMultipler * bounceForce, bounceRadius, Color.cyan, true);

        // BANG! 
        // Set up position depending upon what edge we have collided with
        Vector3 pos = location.position;
        // Create particle effect
        GameObject bouncePSGo = Instantiate (bouncePS);

        // Left wall
        if (other.gameObject.name == "Left Rebounder") {
            // Side walls fix x at plus or minus 20 and keep y within 8.5 of the game parent's
            // height. If the name matches no wall, the effect stays at the contact point.
            pos.x = -20.0f;
            pos.y = Mathf.Clamp (pos.y, gameParent.position.y - 8.5f, gameParent.position.y + 8.5f);
        }
        // Right wall
        else if (other.gameObject.name == "Right Rebounder") {
            pos.x = 20.0f;
            pos.y = Mathf.Clamp (pos.y, gameParent.position.y - 8.5f, gameParent.position.y + 8.5f);
        }
        // Top wall
        else if (other.gameObject.name == "Top Rebounder") {
            pos.y = 10.0f + gameParent.position.y;
            pos.x = Mathf.Clamp (pos.x, -18.5f, 18.5f);
            bouncePSGo.transform.rotation = Quaternion.Euler (0.0f, 0.0f, 0.0f);
        }
        // Bottom wall
        else if (other.gameObject.name == "Bottom Rebounder") {
            pos.y = -10.0f + gameParent.position.y;
            pos.x = Mathf.Clamp (pos.x, -18.5f, 18.5f);
            bouncePSGo.transform.rotation = Quaternion.Euler (0.0f, 0.0f, 0.0f);
        }

        pos.z = 3.0f;
        bouncePSGo.transform.position = pos;

        // Set colour
        Color colour = gameController.GetCurrentGameColour ();
        colour.a = 0.5f;
        // The bounce prefab must hold the flame system as child 0 and the spark system as child 1.
        ParticleSystem flameGo = bouncePSGo.transform.GetChild (0).GetComponent<ParticleSystem> ();
        flameGo.startColor = colour;
        ParticleSystem sparkGo = bouncePSGo.transform.GetChild (1).GetComponent<ParticleSystem> ();
        sparkGo.startColor = colour;

        // Apply gravity well forces
        vectorGrid.AddGridForce (new Vector3 (pos.x, pos.y, 0.0f), 2.0f, 2.0f, colour, true);
    }
}
