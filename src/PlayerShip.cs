/*
 * Controls one orb. It steers the orb toward a target by feeding SmoothDamp's velocity into its
 * Rigidbody2D, pulses its glow while it is selected, and decides what happens when it collides.
 * Start looks up the "Vector Grid" object and the parent's OrbController, and later code uses
 * these references. Hitting a rebounder drops the target and adds drag. Unshielded contact with an
 * enemy or another orb reports to OrbController and calls Die. A shielded orb explodes enemies and
 * bounces off other orbs. The static alreadyCrashed flag is shared by every ship and reset in each
 * Start, so one orb-on-orb crash, which reaches both ships' handlers, is counted once.
 */
using UnityEngine;
using System.Collections;

public class PlayerShip : MonoBehaviour {

	public GameObject explodePSGreen;
	public GameObject explodePSRed;
	public CircleCollider2D shieldCollider;
	public ParticleSystem shieldPS;
	public ParticleSystem shieldHit;
	public GameObject spawnGreen;
	public GameObject spawnRed;
	public ParticleSystem parentPS;
	public ParticleSystem littleBits;
	public ParticleSystem bigGlow;

	private VectorGridForce gridForce;
	private VectorGrid vectorGrid;
	private bool shieldActivated;
	private GridController gridController;
	private OrbController orbController;
	private Rigidbody2D myRigidbody2D;
	private GameObject gravityWell;

	private float playerMass = .001f;
	/// <summary>
	/// The shield raises the mass from .001 to 100, so in a collision the shielded orb barely gives
	/// way.
	/// </summary>
	private float shieldMass = 100f;
	private Vector3 targetPosition = Vector3.zero;
	private bool moveToTarget;
	private float speed = 1.5f;
	private float linearDragOnBounce = .6f;
	private bool isSelected;
	public bool isAlive = true;
	private float throbTimer;
	private float throbSize = 10f;
	private bool throbGoingUp = true;
	private float throbTime = .5f;
	private bool rebounded;
	private float escapeReboundTime = 2f;
	/// <summary>
	/// Static, so one crash anywhere stops later orb-with-orb statistics and tutorial crash calls
	/// until a ship's Start resets it.
	/// </summary>
	private static bool alreadyCrashed = false;
	
	/// <summary>
	/// Uses myRigidbody2D, so it must not be set before Start assigns that reference. Start itself
	/// ends by setting the shield off.
	/// </summary>
	public bool ShieldActivated
	{
		set 
		{
			shieldActivated = value;
			shieldCollider.enabled = value;
			if(value)
			{
				shieldPS.Play();
				myRigidbody2D.mass = shieldMass;
			}
			else
			{
				shieldPS.Stop();
				myRigidbody2D.mass = playerMass;
			}
		}
	}

	public Vector3 TargetPosition 
	{ 
		get
		{
			return targetPosition;
		}
		set
		{
			// Clears the drag left by a bounce so that it doesn't slow the new approach.
			targetPosition = value;
			moveToTarget = true;
			myRigidbody2D.drag = 0f;
		}
	}

	public float Speed
	{
		get { return speed; }
		set { speed = value; }
	}

	public void StopMoveTarget()
	{
		moveToTarget = false;
	}

	public bool ReboundedRecently()
	{
		return rebounded;
	}
	
	void Start()
	{
		alreadyCrashed = false;
		vectorGrid = GameObject.Find("Vector Grid").GetComponent<VectorGrid>();
		GetComponent<VectorGridForce>().m_VectorGrid = vectorGrid;
		gridController = GameObject.Find("Vector Grid").GetComponent<GridController>();
		orbController = transform.parent.GetComponent<OrbController>();
		myRigidbody2D = GetComponent<Rigidbody2D>();
		targetPosition = transform.position;
		moveToTarget = false;
		gridForce = GetComponent<VectorGridForce>();
		gravityWell = transform.FindChild("Gravity Well").gameObject;
		ShieldActivated = false;
	}
	
	void Update()
	{
		if(moveToTarget)
		{
			Vector3 velocity = myRigidbody2D.velocity;
			// Only the velocity passed by ref is used, and physics then moves the body. The smooth
			// time is 1/speed, so a speed of 1.5 gives about 0.67 s.
			Vector3.SmoothDamp(transform.position, targetPosition, ref velocity, (1f / speed));
			myRigidbody2D.velocity = velocity;
		}
		if(isSelected)
		{
			// While selected, bigGlow grows from 5 to 10 over throbTime (0.5 s) and then shrinks
			// back, so one full pulse takes one second.
			throbTimer += Time.deltaTime;
			if(throbGoingUp)
			{
				float size = Mathf.Lerp(5,throbSize,throbTimer/throbTime);
				bigGlow.startSize = size;
				if(throbTimer >= throbTime)
				{
					throbTimer = 0f;
					throbGoingUp = false;
				}
			}
			else
			{
				float size = Mathf.Lerp(throbSize,5,throbTimer/throbTime);
				bigGlow.startSize = size;
				if(throbTimer >= throbTime)
				{
					throbTimer = 0f;
					throbGoingUp = true;
				}
			}
		}
		
	}

	/// <summary>
	/// Keeps rebounded true until escapeReboundTime (2 s) after the latest bounce.
	/// </summary>
	IEnumerator ReboundTimedown()
	{
		yield return new WaitForSeconds(escapeReboundTime);
		rebounded = false;
	}

	void OnCollisionEnter2D(Collision2D other)
	{
		//If the player has hit a rebounder, they lose their travel target
		//and bounce off with some drag.
		if(other.gameObject.tag == "Rebounder")
		{
			moveToTarget = false;
			myRigidbody2D.drag = linearDragOnBounce;
			gridController.CollisionOccurred(other, transform, myRigidbody2D.velocity.magnitude);
			// Scales the volume by impact speed: a relative speed of 4 gives 0.5.
			float clampVolume = other.relativeVelocity.magnitude/8f;
			AudioManager.Instance.Play("Bounce", clampVolume, 1.1f);
			rebounded = true;
			// Started by name so it can be stopped by name; each bounce restarts the two-second
			// timer.
			StopCoroutine("ReboundTimedown");
			StartCoroutine("ReboundTimedown");
			if(shieldActivated)
				shieldHit.Play();
		}
		else if(other.gameObject.tag == "Enemy" || other.gameObject.tag == "Player")
		{
			//If the player is active and hits an enemy, it hurts.
			if(isAlive && !shieldActivated)
			{
				// Statistics are recorded only outside the tutorial.
				if(GameController.Instance.gameState != GameState.Tutorial)
				{
					//the enemy
					if(other.gameObject.tag == "Enemy")
					{
						Statistics.Instance.AddToStatistic(Statistic.OrbWithEnemyCollisions, 1);
					}
					//2 orbs
					else if(!alreadyCrashed)
					{
						Statistics.Instance.AddToStatistic(Statistic.OrbWithOrbCollisions, 1);
					}
				}
				if(!alreadyCrashed && GameController.Instance.gameState == GameState.Tutorial)
				{
					TutorialController.Instance.OrbCrashed();
				}
				// Set after both checks above, so the ship that handles a crash first is the one
				// that records it.
				alreadyCrashed = true;

				orbController.OrbCrashed(gameObject, other.gameObject);
				Die(true);
			}
			//If the player is shielded and the other is an enemy, kill it.
			else if(shieldActivated)
			{
				if(other.gameObject.tag == "Enemy")
				{					
					other.gameObject.GetComponent<Enemy>().Explode(0f, true);
					shieldHit.Play();
				}
				if(other.gameObject.tag == "Player")
				{
					moveToTarget = false;
					myRigidbody2D.drag = linearDragOnBounce;
					float clampVolume = other.relativeVelocity.magnitude/8f;
					AudioManager.Instance.Play("Bounce", clampVolume, 1.1f);
					shieldHit.Play();
				}
			}
		}
		
	}

	public void SetColour(Color colour)
	{
		bigGlow.startColor = colour;
		littleBits.startColor = colour;
		// SetColour can run before Start assigns gridForce, so the null check skips the grid
		// colour in that case.
		if(gridForce != null)
		{
			gridForce.m_Color = colour;
		}
	}

	public void SetSelected(bool selected)
	{
		isSelected = selected;
		if(isSelected)
		{
			// Restarts the pulse from its smallest size, growing.
			throbGoingUp = true;
			throbTimer = 0;
			littleBits.startLifetime = .6f;
		}
		else
		{
			bigGlow.startSize = 5;
			littleBits.startLifetime = .4f;
		}
	}

	public void EnableSpawnPS(Color colour)
	{
		// Compares exact colours: only Color.green picks the green effect, and any other colour
		// picks red.
		if(colour == Color.green)
			spawnGreen.SetActive(true);
		else
			spawnRed.SetActive(true);
	}

	public void Die(bool explode)
	{
		// The isAlive guard makes a second call do nothing.
		if(isAlive)
		{
			isAlive = false;
			if(explode)
			{
				// The explosion colour follows bigGlow's start colour, which SetColour sets. An
				// exact match with green picks the green effect; anything else picks red.
				if(bigGlow.startColor == Color.green)
				{
					explodePSGreen.SetActive(true);
				}
				else
				{
					explodePSRed.SetActive(true);
				}
				vectorGrid.AddGridForce(transform.position, 3, 5, Color.red, true);
			}
			// Takes the first child's TrailRenderer and detaches it, so the trail can keep fading
			// for one second on its own before it is destroyed.
			TrailRenderer trail = transform.GetChild(0).GetComponent<TrailRenderer>();
			trail.transform.parent = null;
			Destroy(trail.gameObject, 1f);

			parentPS.Stop(true);
			gridForce.enabled = false;
			myRigidbody2D.Sleep();
			GetComponent<CircleCollider2D>().enabled = false;
			gravityWell.SetActive(false);
			AudioManager.Instance.Play("Player Explode", 1, 1);
		}
	}
}
