/*
 * Controls a power-up pickup that switches to a different random type every five seconds and
 * recolours its particles and grid force to match. When a "Player"-tagged collider enters its
 * trigger, it applies that type's effect through PowerUpController, shows the matching explosion,
 * pushes the grid and destroys itself one second later. Die stops the cycling and starts FadeOut.
 * Because isDieing is set, a disable during the fade destroys the pickup at once. A looping
 * DOTween tween linked to the GameObject pulses the grid force for the pickup's whole life.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;

public class PowerUpPickup : MonoBehaviour {

	public ParticleSystem pickupPS;
	public ParticleSystem glowPS;
	public ParticleSystem bigGlowPS;
	public ParticleSystem bitsPS;
	public GameObject explosionBlue;
	public GameObject explosionRed;
	public GameObject explosionGreen;
	public GameObject explosionPurple;

	public VectorGridForce gridForce;

	/// <summary>
	/// Random.Range with ints excludes the upper bound, so this gives type values 0 to 4.
	/// </summary>
	private int powerUpTypes = 5;
	private PowerUpType type;
	private float cycleTime = 5f;
	private bool isAlive = true;
	/// <summary>
	/// Tells OnDisable whether the pickup was already fading out when it was disabled.
	/// </summary>
	private bool isDieing = false;

	private VectorGrid vectorGrid;

	void Start () {
		vectorGrid = GameObject.Find("Vector Grid").GetComponent<VectorGrid>();
		gridForce.m_VectorGrid = vectorGrid;
		// Pulses the grid push from 4 down to 0 over one second, restarting until the pickup is
		// destroyed.
		DOTween.To(X => gridForce.m_ForceScale = X, 4f, 0f, 1).SetLoops(-1).SetLink(gameObject);

		StartCoroutine(CycleType());
	}
	
	IEnumerator CycleType ()
	{
		while(true)
		{
			RandomizeType();
			yield return new WaitForSeconds(cycleTime);
		}
	}

	void OnDisable()
	{
		// If we're being disabled because the game's restarting
		// then we should destroy ourselves right now
		if(isDieing)
		{
			StopAllCoroutines();
			Destroy(gameObject);
		}
	}

	public void Die()
	{
		StopAllCoroutines();
		isDieing = true;
		StartCoroutine("FadeOut", 0f);
	}

	IEnumerator FadeOut(float timeAlive)
	{
		yield return new WaitForSeconds(timeAlive);
		pickupPS.Stop(true);
		isAlive = false;
		yield return new WaitForSeconds(1);
		Destroy(gameObject);
	}

	void RandomizeType()
	{
		bool valid = false;
		PowerUpType tempType = PowerUpType.FreezeEnemies;

		// Picks again until the type differs from the current one. On the first call, type still
		// holds the enum's default value, so that value is never picked first.
		while(!valid)
			{
			tempType = (PowerUpType)Random.Range(0, powerUpTypes);

			if(tempType != type)
			{
				valid = true;
			}
		}

		ChangeType(tempType);
	}

	void ChangeType(PowerUpType type)
	{
		this.type = type;
		switch(type)
		{
			case PowerUpType.FreezeEnemies:
				ChangeColour(Color.cyan);
				break;
			case PowerUpType.InvertControls:
			case PowerUpType.SpeedUpEnemies:
				ChangeColour(Color.red);
				break;
			case PowerUpType.Shield:
				ChangeColour(Color.magenta);
				break;
			case PowerUpType.OrbFragments:
				ChangeColour(Color.green);
				break;
		}
	}

	void ChangeColour(Color colour)
	{
		bigGlowPS.startColor = colour;
		gridForce.m_Color = colour;
		bitsPS.startColor = colour;
		// The soft glow uses an alpha of about 0.35, while the other effects keep full alpha.
		colour.a = 90f / 255f;
		glowPS.startColor = colour;

		// Starts the effect only if it isn't already playing, so a recolour doesn't restart it.
		if(!pickupPS.isPlaying)
		{
			pickupPS.Play();
		}
	}

	IEnumerator Collected()
	{
		isAlive = false;
		AudioManager.Instance.Play("Charge Pickup Collected", 1, 1);
		Color explosionColor = Color.cyan;
		switch(type)
		{
			case PowerUpType.FreezeEnemies:
				PowerUpController.Instance.FreezeCollected();
				explosionBlue.SetActive(true);
				explosionColor = Color.white;
				break;
			case PowerUpType.InvertControls:
				PowerUpController.Instance.InvertControlsCollected();
				explosionRed.SetActive(true);
				explosionColor = Color.red;
				break;
			case PowerUpType.SpeedUpEnemies:
				PowerUpController.Instance.EnemySpeedUpCollected();
				explosionRed.SetActive(true);
				explosionColor = Color.red;
				break;
			case PowerUpType.Shield:
				PowerUpController.Instance.ShieldCollected();
				explosionPurple.SetActive(true);
				explosionColor = Color.magenta;
				break;
			case PowerUpType.OrbFragments:
				PowerUpController.Instance.OrbFragmentsCollected();
				explosionGreen.SetActive(true);
				explosionColor = Color.green;
				break;
		}

		vectorGrid.AddGridForce(transform.position, 4f, 6f, explosionColor, true);
		// The pickup's own effect is hidden while the explosion object plays. The pickup is
		// destroyed one second later.
		pickupPS.gameObject.SetActive(false);
		yield return new WaitForSeconds(1);
		Destroy(gameObject);
	}

	void OnTriggerEnter2D(Collider2D other)
	{
		switch(other.gameObject.tag)
		{
			case "Player":
				// Collected and FadeOut both clear isAlive, so repeat contacts and contacts during
				// a fade are ignored.
				if(isAlive)
				{
					StartCoroutine(Collected());
				}
				break;
		}
	}
}
