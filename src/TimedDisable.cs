using UnityEngine;
 
[AddComponentMenu("EZ Object Pools/Pooled Objects/Timed Disable")]
public class TimedDisable : EZObjectPools.PooledObject
{
	// Set how long the gameObject will stay enabled
	float timer;
	public float DisableTime;
	
	void OnEnable ()
	{
		// Reset on every enable so a reused pooled object gets its full DisableTime again.
		timer = 0;	
	}
	
	
	// Update is called once per frame
	void Update ()
	{
		timer += Time.deltaTime;
		
		if (timer > DisableTime)
		{
			transform.parent = ParentPool.transform;	
			gameObject.SetActive(false);
		}
	}
}
