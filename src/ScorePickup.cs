/*
 * Controls a pooled score pickup. Each reuse needs Reset, which re-enables its particles, marks it
 * alive and starts a FadeOut timer of 10 to 20 seconds. When FadeOut ends, the particles stop and
 * the object goes back to ObjectPoolManager one second later. Contact with a "Player" collider
 * either notifies the tutorial or spawns a floating score and tells GameController. It then plays
 * the explosion and returns to the pool after one second.
 */
using UnityEngine;
using System.Collections;

public class ScorePickup : MonoBehaviour {

	private float lifeTime;
	private float lifeTimeMin = 10;
	private float lifeTimeMax = 20;
	private bool isAlive = true;
	public GameObject explode;
	public ParticleSystem pickupPS;
	public GameObject floatingScore;

	private VectorGrid vectorGrid;

	public void Start()
	{
		vectorGrid = GameObject.Find("Vector Grid").GetComponent<VectorGrid>();
		GetComponent<VectorGridForce>().m_VectorGrid = vectorGrid;
	}

	public void Reset() {
		// Random.Range with floats, so the lifetime can be any value between 10 and 20 seconds.
		lifeTime = Random.Range(lifeTimeMin, lifeTimeMax);

		explode.SetActive(false);
		pickupPS.gameObject.SetActive(true);
		pickupPS.Play(true);
		isAlive = true;
		// Stops a FadeOut left over from the previous use so it can't return this reused object to
		// the pool early.
		StopAllCoroutines();
		StartCoroutine("FadeOut", lifeTime);
	}

	public void Die()
	{
		StopAllCoroutines();
		StartCoroutine("FadeOut", 0f);
	}

	/// <summary>
	/// Skips the one-second fade and goes straight back to the pool.
	/// </summary>
	public void DieImmediate()
	{
		StopAllCoroutines();
		pickupPS.Stop(true);
		isAlive = false;
		ObjectPoolManager.Instance.ReturnToPool(gameObject);
	}

	IEnumerator FadeOut(float timeToLive)
	{
		yield return new WaitForSeconds(timeToLive);
		pickupPS.Stop(true);
		isAlive = false;
		yield return new WaitForSeconds(1);
		ObjectPoolManager.Instance.ReturnToPool(gameObject);
	}

	IEnumerator Collected()
	{
		isAlive = false;

		if(GameController.Instance.gameState == GameState.Tutorial)
		{
			TutorialController.Instance.PickupCollected();
		}
		else
		{
			// Converts the world position to screen pixels and parents the score to "InGame
			// Canvas" so it appears over the pickup.
			var score = Instantiate(floatingScore, Camera.main.WorldToScreenPoint(transform.position), Quaternion.identity);
			score.GetComponent<FloatingScore>().value = GameController.Instance.CalculatePickupValue();
			score.transform.parent = GameObject.Find("InGame Canvas").transform;
			GameController.Instance.PickupCollected();
		}

		vectorGrid.AddGridForce(transform.position, 2f, 4f, Color.cyan, true);
		AudioManager.Instance.Play("Charge Pickup Collected", 1, 1);
		explode.SetActive(true);
		pickupPS.gameObject.SetActive(false);
		yield return new WaitForSeconds(1);
		ObjectPoolManager.Instance.ReturnToPool(gameObject);
	}

	void OnTriggerEnter2D(Collider2D other)
	{
		switch(other.gameObject.tag)
		{
			case "Player":
				if(isAlive)
				{
					// isAlive blocks a second start. Die, DieImmediate and Reset all stop this
					// coroutine through StopAllCoroutines.
					StartCoroutine("Collected");
				}
				break;
		}
	}
}
