/*
 * Makes an enemy stop once for a while and then move on. After a random wait it stops the enemy,
 * and after a random stay it restarts it. It then sits in a state Update ignores until Reset runs
 * again. Reset picks both times and must run before Update, and Start calls it. Pause freezes the
 * timers without changing state.
 */
using UnityEngine;

public class MoveAndStayEnemy : MonoBehaviour {

    float timeUntilStayMin = 10.0f;
    float timeUntilStayMax = 15.0f;

    float timeToStayMin = 5.0f;
    float timeToStayMax = 10.0f;

    float timeUntilStay;
    float timeToStay;

    float timeElapsed;

    Enemy enemy;

    enum MoveAndStayState {
        WaitingToStay,
        Staying,
        Normal
    }
    MoveAndStayState state;

    bool isPaused;

    //-------------------------------------
    // Start (Private)
    //-------------------------------------
    void Start () {
        enemy = GetComponent<Enemy> ();

        Reset ();
    }

    //-------------------------------------
    // Reset (Public)
    //-------------------------------------
    public void Reset () {
        // Get time until stays
        timeUntilStay = Random.Range (timeUntilStayMin, timeUntilStayMax);
        // Shortens the wait as spawner speed rises. Mathf.Lerp clamps its factor to 0 to 1, so a
        // 12 s wait at factor 0.5 gives Lerp(12, 6, 0.5) = 9 s, and at factor 1 the wait is
        // halved.
        timeUntilStay = Mathf.Lerp (timeUntilStay, timeUntilStay / 2.0f, EnemySpawner.Instance.SpeedModifierPercentageOfMax());

        // Get time stays for
        timeToStay = Random.Range (timeToStayMin, timeToStayMax);

        // Set state
        state = MoveAndStayState.WaitingToStay;
        timeElapsed = 0.0f;

        isPaused = false;
    }

    //-------------------------------------
    // Update (Public)
    // Keep track of when to stop and start again
    //-------------------------------------
    public void Update () {
        // Pause, do nothing
        if (isPaused) {
            return;
        }

        // Normal has no case, so after one stop and restart the enemy keeps moving until Reset is
        // called.
        switch (state) {
            case MoveAndStayState.WaitingToStay:
                timeElapsed += Time.deltaTime;
                if (timeElapsed > timeUntilStay) {
                    // Time to stop!
                    enemy.StopMovement ();

                    // Switch states
                    state = MoveAndStayState.Staying;
                    // Clearing the clock here lets the same timer measure the stay.
                    timeElapsed = 0.0f;
                }
                break;

            case MoveAndStayState.Staying:
                timeElapsed += Time.deltaTime;
                if (timeElapsed > timeToStay) {
                    // Time to move again!
                    enemy.StartMovement (true);

                    // Switch states
                    state = MoveAndStayState.Normal;
                    timeElapsed = 0.0f;
                }
                break;
        }
    }

	//-------------------------------------
	// Pause (Public)
	//-------------------------------------
	public void Pause() {
        isPaused = true;
    }
	//-------------------------------------
	// UnPause (Public)
	//-------------------------------------
	public void UnPause () {
        isPaused = false;
    }
}
