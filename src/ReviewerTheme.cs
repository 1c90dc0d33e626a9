using UnityEngine;

public class ReviewerTheme : MonoBehaviour
{
    /// <summary>
    /// Prefab reference set in the Inspector; no method here reads it.
    /// </summary>
    public GameObject projectile;

	// Use this for initialization
	void Start ()
    {
	
	}
	
	// Update is called once per frame
	void Update ()
    {
	    
	}

    private Vector3 GenerateRandomPoint()
    {
        return Vector3.zero;
    }

    private void SpawnProjectile()
    {

    }
}
