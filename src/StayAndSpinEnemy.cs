/*
 * Makes an Enemy stop once and spin faster: after a random wait it halts the enemy's movement and
 * ramps rotationSpeed towards spinSpeed. It holds the stop for a random time, then restarts
 * movement and ramps the rotation back. Reset draws both timers, sets the spin direction and
 * enters WaitingToStay, so each cycle starts from a Reset. Update advances the state timers and,
 * separately, whichever ramp is active. After one cycle the state stays Normal until the next
 * Reset, and Pause freezes everything.
 */
using UnityEngine;

public class StayAndSpinEnemy : MonoBehaviour
{
    private float timeUntilStayMin = 7;
    private float timeUntilStayMax = 10;
    private float timeToStayMin = 5;
    private float timeToStayMax = 10;
    /// <summary>
    /// Rotation speed captured when the stop begins; the spin-down lerps back to it.
    /// </summary>
    private float originalRotationSpeed;
    private float spinSpeed = 300f;
    private float timeToSpinUp = 2f;
    private float timeToSpinDown = 2f;

    private float timeSinceSpinStart;

    private float timeUntilStay;
    private float timeToStay;

    private float timeElapsed;
    private StayAndSpinState state;
    private bool isPaused;

    private Enemy enemy;
    private bool spinningUp;
    private bool spinningDown;

    private enum StayAndSpinState
    {
        WaitingToStay,
        Spinning,
        Normal
    }

    private void Awake()
    {
        enemy = GetComponent<Enemy>();
    }

    public void Reset()
    {
        timeUntilStay = Random.Range(timeUntilStayMin, timeUntilStayMax);
        // A higher spawner speed shortens the wait by up to half, and Mathf.Lerp clamps the
        // fraction to 0..1. Example: a drawn 8 s with a fraction of 0.5 gives Lerp(8, 4, 0.5) = 6
        // s.
        timeUntilStay = Mathf.Lerp(timeUntilStay, timeUntilStay / 2f, Singleton<EnemySpawner>.Instance.SpeedModifierPercentageOfMax());

        timeToStay = Random.Range(timeToStayMin, timeToStayMax);

        spinningUp = false;
        spinningDown = false;
        timeSinceSpinStart = 0;

        // Abs comes first so repeated Resets don't flip the sign back and forth; the spin then
        // follows the enemy's current turning direction, negative for clockwise.
        spinSpeed = Mathf.Abs(spinSpeed);
        if (enemy.IsSpinningClockwise())
        {
            spinSpeed = -spinSpeed;
        }

        state = StayAndSpinState.WaitingToStay;
        timeElapsed = 0;
        isPaused = false;
    }

    private void Update()
    {
        if (!isPaused)
        {
            switch (state)
            {
                case StayAndSpinState.WaitingToStay:
                    timeElapsed += Time.deltaTime;
                    if (timeElapsed > timeUntilStay)
                    {
                        enemy.StopMovement();
                        spinningUp = true;
                        spinningDown = false;
                        originalRotationSpeed = enemy.rotationSpeed;
                        state = StayAndSpinState.Spinning;
                        timeElapsed = 0;
                    }
                    break;
                case StayAndSpinState.Spinning:
                    timeElapsed += Time.deltaTime;
                    if (timeElapsed > timeToStay)
                    {
                        enemy.StartMovement(true);
                        spinningUp = false;
                        spinningDown = true;
                        state = StayAndSpinState.Normal;
                        timeElapsed = 0;
                    }
                    break;
            }

            // Lerp clamps t at 1, so after timeToSpinUp seconds rotationSpeed equals spinSpeed and
            // the magnitude test ends the ramp. Example: from 50 towards 300, one second into a
            // two-second ramp gives 175.
            if (spinningUp)
            {
                timeSinceSpinStart += Time.deltaTime;
                enemy.rotationSpeed = Mathf.Lerp(
                    originalRotationSpeed,
                    spinSpeed,
                    timeSinceSpinStart / timeToSpinUp);

                float enemySpeed = Mathf.Abs(enemy.rotationSpeed);
                float spinSpeedV = Mathf.Abs(spinSpeed);
                if (enemySpeed >= spinSpeedV)
                {
                    spinningUp = false;
                    timeSinceSpinStart = 0;
                }

            }
            else if (spinningDown)
            {
                timeSinceSpinStart += Time.deltaTime;
                enemy.rotationSpeed = Mathf.Lerp(
                    spinSpeed,
                    originalRotationSpeed,
                    timeSinceSpinStart / timeToSpinDown);

                float enemySpeed = Mathf.Abs(enemy.rotationSpeed);
                float originalSpeedV = Mathf.Abs(originalRotationSpeed);
                if (enemySpeed <= originalSpeedV)
                {
                    spinningDown = false;
                    timeSinceSpinStart = 0;
                }
            }


        }
    }

    public void Pause()
    {
        isPaused = true;
    }

    public void UnPause()
    {
        isPaused = false;
    }
}
