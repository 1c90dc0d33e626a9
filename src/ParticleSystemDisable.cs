using UnityEngine;
 
[AddComponentMenu("EZ Object Pool/Pooled Objects/Particle System Disable")]
public class ParticleSystemDisable : EZObjectPools.PooledObject
{
	
	// Assign a particle here
	public ParticleSystem Particles;
	
	
	void Awake()
	{
		// We want to find the particle that needs to be disabled
		if(Particles == null)
		{
			// Searched only when nothing is assigned in the inspector. GetComponentInChildren also
			// checks this object itself.
			Particles = GetComponentInChildren<ParticleSystem>();
		}
	}
	
	void OnEnable()
	{
		if(Particles == null)
		{
			Debug.LogError("ParticleSystemDisable " + gameObject.name + " could not find any particle systems!");
			return;
		}
	}
	
	void Update ()
	{
		// Once the particles finish, the object goes back under its pool before being disabled.
		if (Particles.IsAlive() == false)
		{
			transform.parent = ParentPool.transform;
			gameObject.SetActive(false);
		}
	}
	
}
