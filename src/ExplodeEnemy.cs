/*
 * Gives an enemy a timed self-destruct that splits it into new enemies. Update steps a four-state
 * machine: after a wait it stops the enemy, waits stoppingTime, then shakes for shakeTime. Finally
 * it spawns spawnObject at every spawn point, pushes the vector grid and explodes the enemy. One
 * timeElapsed counter is shared by all states and zeroed on each transition. Pause freezes both
 * timers and the shake, and Reset re-arms the cycle for reuse.
 */
using UnityEngine;

public class ExplodeEnemy : MonoBehaviour
{
    /// <summary>
    /// Base wait captured on the first Reset. Zero means it is not yet captured, so later Resets
    /// scale from the same base instead of from an already shortened value.
    /// </summary>
    private float originalTimeToExplode;
    private float timeToExplode = 13.0f;
    private float stoppingTime = 1.0f;
    private float shakeTime = 1.0f;
    private float shakeAmount = 10.0f;
    public Transform[] spawnPoints;
    public GameObject spawnObject;
    private bool shaking = false;
    private Vector3 shakeStartPosition;
    private float timeSinceShakeStart = 0.0f;
    private VectorGrid vectorGrid;
    private float timeElapsed = 0.0f;

    private enum ExplodeEnemyState
    {
        WaitingToExplode,
        Stopping,
        Shaking,
        Exploded
    };

    private ExplodeEnemyState state = ExplodeEnemyState.WaitingToExplode;
    private bool isPaused = false;

    void Start()
    {
        vectorGrid = GameObject.Find("Vector Grid").GetComponent<VectorGrid>();
        Reset();
    }

    void Update()
    {
        if (!isPaused)
        {
            switch (state)
            {
                case ExplodeEnemyState.WaitingToExplode:
                    {
                        timeElapsed += Time.deltaTime;
                        if (timeElapsed > timeToExplode)
                        {
                            Enemy enemy = GetComponent<Enemy>();
                            enemy.StopMovement();
                            state = ExplodeEnemyState.Stopping;
                            timeElapsed = 0.0f;
                        }
                    }
                    break;
                case ExplodeEnemyState.Stopping:
                    {
                        timeElapsed += Time.deltaTime;
                        if (timeElapsed > stoppingTime)
                        {
                            shaking = true;
                            // The shake jitters around this fixed point every frame, so the enemy
                            // never drifts away from where it stopped.
                            shakeStartPosition = transform.position;
                            timeSinceShakeStart = 0.0f;

                            state = ExplodeEnemyState.Shaking;
                            timeElapsed = 0.0f;
                        }
                    }
                    break;
                case ExplodeEnemyState.Shaking:
                    {
                        timeElapsed += Time.deltaTime;
                        if (timeElapsed > shakeTime)
                        {
                            shaking = false;

                            // Time to explode.
                            foreach (Transform spawnPoint in spawnPoints)
                            {
                                // Calculate our direction.
                                Vector3 direction = spawnPoint.position - transform.position;
                                direction.Normalize();
                                // Zeroed after normalizing to keep spawned enemies moving in the
                                // XY plane.
                                direction.z = 0.0f;
                                Singleton<EnemySpawner>.Instance.SpawnEnemy(spawnObject, spawnPoint.position, direction);
                            }

                            // Add a force to our vector grid.
                            vectorGrid.AddGridForce(transform.position, 3.0f, 6.0f, Color.yellow, true);

                            // Kill enemy
                            Enemy enemy = GetComponent<Enemy>();
                            enemy.Explode(0.0f, true);
                            state = ExplodeEnemyState.Exploded;
                            timeElapsed = 0.0f;
                        }
                    }
                    break;
                default:
                    break;
            }
            if (shaking)
            {
                timeSinceShakeStart += Time.deltaTime;

                // Calculate our shaking amount.
                float shakeElapsed = Mathf.Lerp(0.0f, shakeAmount, timeSinceShakeStart / shakeTime);
                // Amplitude ramps linearly from zero to shakeAmount over shakeTime and is scaled
                // by frame time. For example, halfway through with deltaTime 0.02, Lerp gives 5,
                // times 0.02 is 0.1, so each axis offsets within ±0.05.
                shakeElapsed *= Time.deltaTime;

                Vector3 shakePosition = shakeStartPosition;

                shakePosition.x += Random.Range(-0.5f * shakeElapsed, 0.5f * shakeElapsed);
                shakePosition.y += Random.Range(-0.5f * shakeElapsed, 0.5f * shakeElapsed);
                transform.position = shakePosition;
            }
        }
    }

    public void Reset()
    {
        if (originalTimeToExplode == 0)
        {
            originalTimeToExplode = timeToExplode;
        }

        // Ramps the wait from the base down to half of it as the spawner's speed modifier nears
        // its maximum. With the 13-second base and a fraction of 0.5, this gives 9.75 seconds.
        // Mathf.Lerp clamps the fraction to 0..1.
        timeToExplode = Mathf.Lerp(originalTimeToExplode, originalTimeToExplode / 2, Singleton<EnemySpawner>.Instance.SpeedModifierPercentageOfMax());

        shaking = false;
        state = ExplodeEnemyState.WaitingToExplode;
        timeElapsed = 0.0f;
        isPaused = false;
    }

    public void StopExplode()
    {
        // Jumps straight to Exploded, so Update ends the cycle without spawning or exploding, and
        // any shake stops where it is.
        state = ExplodeEnemyState.Exploded;
        shaking = false;
        timeElapsed = 0f;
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
