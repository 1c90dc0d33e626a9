/*
 * Spawns pooled pickups inside this object's BoxCollider2D and parents them under pickupParent. A
 * looping coroutine places charge pickups away from the player at random intervals. SpawnFragments
 * releases a burst of fragments at one point. DeleteAllPickups and Reset both stop the loop and
 * clear existing pickups, the first at once and the second through each pickup's fade.
 */
using UnityEngine;
using System.Collections;

public class PickupSpawner : Singleton<PickupSpawner> 
{
    public GameObject chargePickup;
    public GameObject fragmentPickup;

    public Transform pickupParent;

    private BoxCollider2D spawnArea;

    /// <summary>
    /// Outside the tutorial the wait is 4 seconds plus 0 to 5 more, so 4 to 9 seconds.
    /// </summary>
    private float chargePickupBaseSpawnTime = 4.0f;
    private float chargePickupSpawnTimeModifier = 5.0f;

    protected PickupSpawner()
    {
        // guarantee this will always be a singleton only - can't use the constructor!
    }

    void Start()
    {
        spawnArea = GetComponent<BoxCollider2D>();
    }

    public void DeleteAllPickups()
    {
        DisableSpawning();
        
        Transform[] pickupsToDelete = new Transform[pickupParent.transform.childCount];

        // children leave the parent as they are returned to the pool, so copy them first
        for (int i = 0; i < pickupParent.transform.childCount; i++)
        {
            pickupsToDelete[i] = pickupParent.transform.GetChild(i);
        }
        
        for (int i = 0; i < pickupsToDelete.Length; i++)
        {
            // A child with neither component is left in place.
            ScorePickup scorePickup = pickupsToDelete[i].GetComponent<ScorePickup>();
            
            if (scorePickup != null)
            {
                scorePickup.DieImmediate();
            }
            else
            {
                OrbFragmentPickup orbFragmentPickup = pickupsToDelete[i].GetComponent<OrbFragmentPickup>();

                if (orbFragmentPickup != null)
                {
                    orbFragmentPickup.DieImmediate();
                }
            }
        }
    }

    /// <summary>
    /// OrbFragmentPickup.Die returns the pickup to the pool only a second later, so it stays a
    /// child while this loop runs.
    /// </summary>
    public void Reset()
    {
        DisableSpawning();

        foreach (Transform child in pickupParent.transform)
        {
            ScorePickup scorePickup = child.GetComponent<ScorePickup>();

            if (scorePickup != null)
            {
                scorePickup.Die();
            }
            else
            {
                OrbFragmentPickup orbFragmentPickup = child.GetComponent<OrbFragmentPickup>();

                if (orbFragmentPickup != null)
                {
                    orbFragmentPickup.Die();
                }
            }
        }
    }

    IEnumerator SpawnChargePickup(bool isTutorial)
    {
        // Runs until StopAllCoroutines, called by DisableSpawning, EnableChargeSpawning,
        // DeleteAllPickups or Reset.
        while (true)
        {
            float nextSpawnWait;
            if (isTutorial)
            {
                nextSpawnWait = 3.0f; 
            }
            else
            {
                nextSpawnWait = chargePickupBaseSpawnTime + Random.Range(0.0f, chargePickupSpawnTimeModifier);
            }

            yield return new WaitForSeconds(nextSpawnWait);

            GameObject pickup;

            // When the pool has nothing free, this cycle spawns nothing and the loop waits again.
            if (ObjectPoolManager.Instance.TryGetNextObject(chargePickup.name, Vector3.zero, Quaternion.identity, out pickup))
            {
                Vector3 position = GetFreePosition();

                pickup.transform.parent = pickupParent;
                pickup.transform.position = position;

                ScorePickup scorePickup = pickup.GetComponent<ScorePickup>();
                scorePickup.Reset();
            }
        }
    }

    /// <summary>
    /// Tries random points in the spawn area until none lies within 6 units of a Player-layer
    /// collider. After the sixth try it accepts the last point even if it is close to the player.
    /// </summary>
    private Vector3 GetFreePosition()
    {
        Vector2 result = Vector2.zero;
        bool foundSpot = false;

        int count = 0;
        while (!foundSpot)
        {
            result.x = Random.Range(spawnArea.bounds.center.x - spawnArea.bounds.extents.x, spawnArea.bounds.center.x + spawnArea.bounds.extents.x);
            result.y = Random.Range(spawnArea.bounds.center.y - spawnArea.bounds.extents.y, spawnArea.bounds.center.y + spawnArea.bounds.extents.y);

            Collider2D hit = Physics2D.OverlapCircle(result, 6.0f, LayerMask.GetMask("Player"));

            if (hit == null)
            {
                foundSpot = true;
            }
            
            count++;
            if (count > 5)
            {
                foundSpot = true;
                Debug.Log("Countout");
            }
        }

        return new Vector3(result.x, result.y, 0.0f);
    }

    public void EnableChargeSpawning(bool isTutorial = false)
    {
        // Stopping first means only one spawn loop runs at a time.
        StopAllCoroutines();
        StartCoroutine(SpawnChargePickup(isTutorial));
    }

    public void DisableSpawning()
    {
        StopAllCoroutines();
    }

    public void SpawnFragments(Vector3 position, int numberOfFragments, bool isTutorial = false)
    {
        for (int i = 0; i < numberOfFragments; i++)
        {
            GameObject fragment;

            if (ObjectPoolManager.Instance.TryGetNextObject(fragmentPickup.name, Vector3.zero, Quaternion.identity, out fragment))
            {
                fragment.transform.parent = pickupParent;
                fragment.transform.position = position;

                OrbFragmentPickup orb = fragment.GetComponent<OrbFragmentPickup>();
                orb.Reset();
                orb.StartMovement();

                if (isTutorial)
                {
                    // Called after Reset because Reset starts the FadeOut timer that this cancels.
                    orb.NeverFade();
                }
            }
        }
    }
}
