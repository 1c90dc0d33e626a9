using System.Collections;
using UnityEngine;

/// <summary>
/// Spawns the zone's enemies at the edges of the arena, heading inwards, at a pace that grows with
/// the wave. Each zone adds its theme's kind to those of the zones before it.
/// </summary>
public class EnemySpawner : Singleton<EnemySpawner>
{
    /// <summary>
    /// One prefab an EnemyType, in the enum's order: Square, Star, Triangle, SmallTriangle, Torus.
    /// </summary>
    public GameObject[] enemyPrefabs;

    // The zones' kinds in zone order, as their themes go.
    private EnemyType[] zoneEnemyTypes = new EnemyType[] { EnemyType.Square, EnemyType.Star, EnemyType.Triangle, EnemyType.Torus };
    private int enemyTypeCount = 1;

    private float pace;
    private int wavesToTopPace = 10;
    private float slowestSpawnTime = 4.0f;
    private float fastestSpawnTime = 1.5f;
    private int fewestEnemies = 6;
    private int mostEnemies = 16;

    // Spawn points lie on a rectangle just inside the walls (x ±20, y ±10 about the game parent).
    private Vector2 spawnExtents = new Vector2(18.0f, 8.0f);

    protected EnemySpawner() { } // guarantee this will be always a singleton only - can't use the constructor!

    public void InitializeStorySpawn(ZoneID zoneID)
    {
        enemyTypeCount = zoneID == ZoneID.Tutorial ? 1 : (int)zoneID + 1;
    }

    /// <summary>
    /// The pace goes from 0 at wave one to 1 at wave eleven and stays there; the tutorial has none.
    /// </summary>
    public void Setup(int wave, bool isTutorial)
    {
        pace = isTutorial ? 0.0f : Mathf.Clamp01((wave - 1) / (float)wavesToTopPace);
    }

    public float SpeedModifierPercentageOfMax()
    {
        return pace;
    }

    public void EnableSpawning(bool spawnNow)
    {
        StopAllCoroutines();
        StartCoroutine(Spawn(spawnNow));
    }

    public void DisableSpawning()
    {
        StopAllCoroutines();
    }

    public void Reset()
    {
        DisableSpawning();

        foreach (Transform child in Singleton<Enemies>.Instance.transform)
        {
            Destroy(child.gameObject);
        }
    }

    private IEnumerator Spawn(bool spawnNow)
    {
        float spawnTime = Mathf.Lerp(slowestSpawnTime, fastestSpawnTime, pace);
        int maxEnemies = (int)Mathf.Lerp(fewestEnemies, mostEnemies, pace);

        if (!spawnNow)
        {
            yield return new WaitForSeconds(spawnTime);
        }

        while (true)
        {
            if (!Singleton<Enemies>.Instance.AreFrozen && Singleton<Enemies>.Instance.transform.childCount < maxEnemies)
            {
                EnemyType type = zoneEnemyTypes[Random.Range(0, enemyTypeCount)];
                Vector3 position = GetSpawnPosition();

                // Heads for a point near the middle of the arena.
                Vector3 target = Singleton<GameController>.Instance.gameParent.position;
                target.x += Random.Range(-8.0f, 8.0f);
                target.y += Random.Range(-4.0f, 4.0f);
                target.z = 0.0f;

                SpawnEnemy(enemyPrefabs[(int)type], position, (target - position).normalized);
            }

            yield return new WaitForSeconds(spawnTime);
        }
    }

    /// <summary>
    /// A random point on the spawn rectangle, tried a few times for one at least 6 units from the
    /// orbs.
    /// </summary>
    private Vector3 GetSpawnPosition()
    {
        Vector3 centre = Singleton<GameController>.Instance.gameParent.position;
        Vector3 position = centre;

        for (int i = 0; i < 6; i++)
        {
            float side = Random.Range(0, 2) == 0 ? -1.0f : 1.0f;

            if (Random.Range(0, 2) == 0)
            {
                position.x = centre.x + side * spawnExtents.x;
                position.y = centre.y + Random.Range(-spawnExtents.y, spawnExtents.y);
            }
            else
            {
                position.x = centre.x + Random.Range(-spawnExtents.x, spawnExtents.x);
                position.y = centre.y + side * spawnExtents.y;
            }

            if (Physics2D.OverlapCircle(position, 6.0f, LayerMask.GetMask("Player")) == null)
            {
                break;
            }
        }

        position.z = 0.0f;
        return position;
    }

    public void SpawnEnemy(GameObject enemyPrefab, Vector3 position, Vector3 direction)
    {
        GameObject newEnemy = Instantiate(enemyPrefab, position, Quaternion.identity);
        Enemy enemy = newEnemy.GetComponent<Enemy>();
        Singleton<Enemies>.Instance.Add(enemy);

        // Half of them spin the other way.
        if (Random.Range(0, 2) == 0)
        {
            enemy.rotationSpeed = -enemy.rotationSpeed;
        }

        enemy.moveDirection = direction;
        enemy.StartMovement(false);

        // Unlike the other behaviours, StayAndSpinEnemy does not reset itself on Start.
        StayAndSpinEnemy stayAndSpin = newEnemy.GetComponent<StayAndSpinEnemy>();

        if (stayAndSpin != null)
        {
            stayAndSpin.Reset();
        }

        Singleton<Statistics>.Instance.AddToStatistic(Statistic.EnemiesGenerated, 1);
    }
}
