using UnityEngine;

/// <summary>
/// Sits on the "Enemies" object (Constants.enemyParentName); its children are the live enemies.
/// A freeze holds the spawner too, and a speed-up applies to newcomers.
/// </summary>
public class Enemies : Singleton<Enemies>
{
    private bool frozen;
    private bool spedUp;

    protected Enemies() { } // guarantee this will be always a singleton only - can't use the constructor!

    public bool AreFrozen
    {
        get { return frozen; }
    }

    public void Add(Enemy enemy)
    {
        enemy.transform.parent = transform;
        enemy.SpeedUp(spedUp);
    }

    /// <summary>
    /// At the end of a wave the enemies halt where they are until they are exploded.
    /// </summary>
    public void StopAllEnemies()
    {
        foreach (Transform child in transform)
        {
            child.GetComponent<Enemy>().Freeze();
        }
    }

    /// <summary>
    /// Each enemy explodes after its own random delay between the two.
    /// </summary>
    public void ExplodeAllEnemies(float minDelay, float maxDelay)
    {
        foreach (Transform child in transform)
        {
            child.GetComponent<Enemy>().Explode(Random.Range(minDelay, maxDelay), true);
        }
    }

    public void FreezeAllEnemies()
    {
        frozen = true;

        foreach (Transform child in transform)
        {
            child.GetComponent<Enemy>().Freeze();
        }
    }

    public void UnFreezeAllEnemies()
    {
        frozen = false;

        foreach (Transform child in transform)
        {
            child.GetComponent<Enemy>().UnFreeze();
        }
    }

    public void SpeedUpAllEnemies()
    {
        spedUp = true;

        foreach (Transform child in transform)
        {
            child.GetComponent<Enemy>().SpeedUp(true);
        }
    }

    public void NormalSpeedAllEnemies()
    {
        spedUp = false;

        foreach (Transform child in transform)
        {
            child.GetComponent<Enemy>().SpeedUp(false);
        }
    }
}
