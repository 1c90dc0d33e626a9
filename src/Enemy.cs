using System.Collections;
using UnityEngine;

/// <summary>
/// Drifts along moveDirection on its own Rigidbody2D, bouncing off the walls, and spins at
/// rotationSpeed degrees a second (negative is clockwise). Speed grows with the spawner's pace.
/// An explosion drops orb fragments; the orb fragment upgrade adds one each level.
/// </summary>
public class Enemy : MonoBehaviour
{
    public Vector3 moveDirection = Vector3.right;
    public float rotationSpeed = 90.0f;
    public float moveSpeed = 3.0f;
    public GameObject explosion;

    private float speedUpMultiplier = 2.0f;
    private int fragmentsDropped = 1;
    private int tutorialFragmentsDropped = 5;

    private Rigidbody2D body;
    private MoveAndStayEnemy moveAndStay;
    private StayAndSpinEnemy stayAndSpin;
    private ExplodeEnemy explodeEnemy;
    private bool moving;
    private bool frozen;
    private bool spedUp;
    private bool exploding;

    private void Awake()
    {
        body = GetComponent<Rigidbody2D>();
        moveAndStay = GetComponent<MoveAndStayEnemy>();
        stayAndSpin = GetComponent<StayAndSpinEnemy>();
        explodeEnemy = GetComponent<ExplodeEnemy>();
    }

    private void Update()
    {
        if (!frozen)
        {
            Vector3 rotation = transform.localRotation.eulerAngles;
            rotation.z += rotationSpeed * Time.deltaTime;
            transform.localRotation = Quaternion.Euler(rotation);
        }
    }

    private float Speed
    {
        get
        {
            // Up to twice the base speed at the spawner's top pace, twice again when sped up.
            float speed = moveSpeed * Mathf.Lerp(1.0f, 2.0f, Singleton<EnemySpawner>.Instance.SpeedModifierPercentageOfMax());
            return spedUp ? speed * speedUpMultiplier : speed;
        }
    }

    public bool IsSpinningClockwise()
    {
        return rotationSpeed < 0.0f;
    }

    /// <summary>
    /// Moves along moveDirection, or, with randomDirection, on in a new direction after a stop.
    /// </summary>
    public void StartMovement(bool randomDirection)
    {
        if (randomDirection)
        {
            moveDirection = new Vector3(Random.Range(-1.0f, 1.0f), Random.Range(-1.0f, 1.0f), 0.0f);
        }

        moving = true;
        body.velocity = frozen ? Vector2.zero : (Vector2)(moveDirection.normalized * Speed);
    }

    public void StopMovement()
    {
        moving = false;
        UpdateVelocity();
    }

    /// <summary>
    /// A frozen enemy stands still and stops spinning, and its behaviours wait.
    /// </summary>
    public void Freeze()
    {
        frozen = true;
        UpdateVelocity();

        if (moveAndStay != null)
        {
            moveAndStay.Pause();
        }
        if (stayAndSpin != null)
        {
            stayAndSpin.Pause();
        }
        if (explodeEnemy != null)
        {
            explodeEnemy.Pause();
        }
    }

    public void UnFreeze()
    {
        // An enemy about to explode stays where it is.
        if (exploding)
        {
            return;
        }

        frozen = false;
        UpdateVelocity();

        if (moveAndStay != null)
        {
            moveAndStay.UnPause();
        }
        if (stayAndSpin != null)
        {
            stayAndSpin.UnPause();
        }
        if (explodeEnemy != null)
        {
            explodeEnemy.UnPause();
        }
    }

    public void SpeedUp(bool speedUp)
    {
        spedUp = speedUp;
        UpdateVelocity();
    }

    private void UpdateVelocity()
    {
        // The current velocity keeps the direction the last wall bounce gave.
        if (body.velocity != Vector2.zero)
        {
            moveDirection = body.velocity;
        }

        body.velocity = moving && !frozen ? (Vector2)(moveDirection.normalized * Speed) : Vector2.zero;
    }

    /// <summary>
    /// Stops the enemy where it is and explodes it after the delay; countAsDestroyed adds it to the
    /// enemies exploded (the tutorial's enemy is not counted). Fragments dropped in the tutorial
    /// never fade.
    /// </summary>
    public void Explode(float delay, bool countAsDestroyed)
    {
        if (!exploding)
        {
            exploding = true;
            StopMovement();
            Freeze();
            StartCoroutine(ExplodeAfterDelay(delay, countAsDestroyed));
        }
    }

    private IEnumerator ExplodeAfterDelay(float delay, bool countAsDestroyed)
    {
        yield return new WaitForSeconds(delay);

        if (countAsDestroyed)
        {
            Singleton<Statistics>.Instance.AddToStatistic(Statistic.EnemiesExploded, 1);
        }

        bool isTutorial = Singleton<GameController>.Instance.gameState == GameState.Tutorial;
        // The tutorial's fragment step waits for five, and its one enemy is their only source.
        int fragments = (isTutorial ? tutorialFragmentsDropped : fragmentsDropped) + Singleton<Player>.Instance.OrbFragmentUpgradeUnlocked;
        Singleton<PickupSpawner>.Instance.SpawnFragments(transform.position, fragments, isTutorial);

        Singleton<AudioManager>.Instance.Play("Enemy Explode");

        if (explosion != null)
        {
            GameObject explosionPS = Instantiate(explosion, transform.position, Quaternion.identity);
            Destroy(explosionPS, 2.0f);
        }

        Destroy(gameObject);
    }
}
