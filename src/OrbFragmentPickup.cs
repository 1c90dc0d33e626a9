/*
 * A pooled pickup that drifts after spawning and is collected when an object tagged "Player"
 * enters its trigger. Collecting awards orb fragments or reports to the tutorial, then returns the
 * pickup to the pool after one second. Reset must run each time the pickup comes from the pool; it
 * picks a lifetime, restores visuals and starts the FadeOut timer. isAlive blocks collection once
 * the pickup is collected, has faded or was removed.
 */
using UnityEngine;
using System.Collections;

public class OrbFragmentPickup : MonoBehaviour
{
    private float lifeTime;
    private float lifeTimeMin = 15.0f;
    private float lifeTimeMax = 25.0f;

    public GameObject explode;
    public ParticleSystem pickupPS;

    private float spawnSpeed = 20.0f;

    private bool isAlive = true;

    private VectorGrid vectorGrid;

    public void Start()
    {
        // Needs a scene object named "Vector Grid" with a VectorGrid component.
        vectorGrid = GameObject.Find("Vector Grid").GetComponent<VectorGrid>();

        GetComponent<VectorGridForce>().m_VectorGrid = vectorGrid;
    }

    // need a reset for when adding from OP
    public void Reset()
    {
        // The lifetime falls between 15 and 25 seconds.
        lifeTime = Random.Range(lifeTimeMin, lifeTimeMax);

        explode.SetActive(false);
        pickupPS.gameObject.SetActive(true);
        pickupPS.Play(true);

        isAlive = true;

        // Clears timers left from an earlier use of this pooled object before starting the new
        // FadeOut.
        StopAllCoroutines();
        StartCoroutine("FadeOut", lifeTime);
    }

    public void NeverFade()
    {
        // Only FadeOut stops, so a pickup in the tutorial stays until collected or removed.
        StopCoroutine("FadeOut");
    }

    public void StartMovement()
    {
        Rigidbody2D rigidbody = GetComponent<Rigidbody2D>();
        rigidbody.drag = 0.5f;
        
        Vector3 dir;
        dir.x = Random.Range(-1.0f, 1.0f);
        dir.y = Random.Range(-1.0f, 1.0f);
        dir.z = 0.0f;

        // The direction is random in a square and then normalized. The force magnitude is between
        // 10 and 20.
        dir.Normalize();

        rigidbody.AddForce(dir * Random.Range(spawnSpeed / 2.0f, spawnSpeed));

        float torque = 2.0f;

        // The integer range yields 0 to 99, so values under 50 give even odds of spinning either
        // way.
        if (Random.Range(0, 100) < 50)
        {
            torque = -2.0f;
        }

        rigidbody.AddTorque(torque);
    }

    public void Die()
    {
        StopAllCoroutines();
        // A zero delay stops the particles at once; the object returns to the pool a second later.
        StartCoroutine("FadeOut", 0.0f);
    }

    public void DieImmediate()
    {
        StopAllCoroutines();
        
        pickupPS.Stop(true);
        isAlive = false;

        // Unlike Die, this returns the object to the pool within the same call.
        ObjectPoolManager.Instance.ReturnToPool(gameObject);
    }

    IEnumerator FadeOut(float timeToLive)
    {
        yield return new WaitForSeconds(timeToLive);

        pickupPS.Stop(true);
        isAlive = false;

        // Gives the stopped particles a second to clear before the object is pooled.
        yield return new WaitForSeconds(1.0f);

        ObjectPoolManager.Instance.ReturnToPool(gameObject);
    }

    IEnumerator Collected()
    {
        // Cleared first so a second trigger during the one-second wait cannot collect again.
        isAlive = false;

        if (GameController.Instance.gameState == GameState.Tutorial)
        {
            TutorialController.Instance.OrbFragmentCollected();
        }
        else
        {
            int amount = 1;

            // The amount equals the zone number; any other zone keeps the default of 1.
            switch (GameController.Instance.ZoneID)
            {
                case ZoneID.ZoneOne: amount = 1; break;
                case ZoneID.ZoneTwo: amount = 2; break;
                case ZoneID.ZoneThree: amount = 3; break;
                case ZoneID.ZoneFour: amount = 4; break;
            }

            Player.Instance.OrbFragments += amount;
        }

        vectorGrid.AddGridForce(transform.position, 2.0f, 4.0f, Color.green, true);

        AudioManager.Instance.Play("Orb Fragment Collected", 1.0f, 1.15f);
        
        explode.SetActive(true);
        pickupPS.gameObject.SetActive(false);

        yield return new WaitForSeconds(1.0f);

        ObjectPoolManager.Instance.ReturnToPool(gameObject);
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        switch (other.gameObject.tag)
        {
            case "Player": 
                if (isAlive)
                {
                    StartCoroutine("Collected");
                } 
                break;
        }
    }
}
