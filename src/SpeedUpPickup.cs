using System.Collections;
using UnityEngine;

/// <summary>
/// Pooled pickup: Reset prepares it each time it leaves the pool, and both endings return it to
/// ObjectPoolManager.
/// </summary>
public class SpeedUpPickup : MonoBehaviour
{
    public float newSpeed = 3.0f;
    private float lifeTime;
    public float lifeTimeMin = 10.0f;
    public float lifeTimeMax = 20.0f;
    public float speedUpTime = 10.0f;
    public GameObject explode;
    public ParticleSystem pickupPS;

    private ObjectPoolManager poolManager;

    public void Start()
    {
        // Get the vector grid reference
        VectorGrid vectorGrid = GameObject.Find("Vector Grid").GetComponent<VectorGrid>();
        GetComponent<VectorGridForce>().m_VectorGrid = vectorGrid;

        // Scene objects are found by exact name; renaming "Vector Grid" or "Object Pools" breaks
        // these lookups.
        poolManager = GameObject.Find("Object Pools").GetComponent<ObjectPoolManager>();
    }

    /// <summary>
    /// Resets the pickup so it can be spawned again.
    /// </summary>
    public void Reset()
    {
        // Choose a random life time
        lifeTime = Random.Range(lifeTimeMin, lifeTimeMax);

        // Reset the visuals back to originals
        explode.SetActive(false);

        pickupPS.gameObject.SetActive(true);
        pickupPS.Play(true);

        // Run the fading coroutine
        StopAllCoroutines();
        // With earlier coroutines stopped first, a leftover FadeOut or Collected cannot return
        // this object after reuse.
        StartCoroutine("FadeOut");
    }

    /// <summary>
    /// Fades the pickup out and returns it to its object pool.
    /// </summary>
    IEnumerator FadeOut()
    {
        yield return new WaitForSeconds(lifeTime);

        // Stops emission and waits a second so visible particles fade before pooling.
        pickupPS.Stop(true);
        yield return new WaitForSeconds(1f);
        poolManager.ReturnToPool(this.gameObject);
    }

    IEnumerator Collected()
    {
        explode.SetActive(true);
        pickupPS.gameObject.SetActive(false);
        yield return new WaitForSeconds(1f);      // Wait for projectile to end
        poolManager.ReturnToPool(this.gameObject);
    }

    /// <summary>
    /// Checks if the pickup is collected by a player
    /// </summary>
    void OnTriggerEnter2D(Collider2D other)
    {
        // Only the player tag counts; other colliders are ignored.
        switch (other.gameObject.tag)
        {
            // Player Tag
            case "Player":

                // Start death
                StartCoroutine("Collected");
                break;
            default:
                // Nothing
                break;
        }
    }
}
