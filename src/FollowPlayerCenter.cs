/*
 * Keeps this object at the midpoint of two player ships, or on the surviving ship when one is
 * dead. When both are dead it stays where it last was.
 */
using UnityEngine;

public class FollowPlayerCenter : MonoBehaviour
{
	public GameObject playerShip1;
	public GameObject playerShip2;

	private Transform transform1;
	private Transform transform2;
	private PlayerShip orb1;
	private PlayerShip orb2;

	/// <summary>
	/// Must run before Update can use the cached transforms and PlayerShip components.
	/// </summary>
	public void Reset()
	{
		transform1 = playerShip1.transform;
		transform2 = playerShip2.transform;
		orb1 = playerShip1.GetComponent<PlayerShip>();
		orb2 = playerShip2.GetComponent<PlayerShip>();
		TrackShipsCenterPosition ();
	}

	void Update ()
	{
		TrackShipsCenterPosition ();
	}

	private void TrackShipsCenterPosition ()
	{
		if (playerShip1 && playerShip2)
		{
			if (orb1.isAlive && orb2.isAlive)
			{
				Vector3 trans = transform1.position - transform2.position;
				trans *= 0.5f;
				// Adding half the offset to ship 2 gives the midpoint. For example, ships at (4,2)
				// and (0,0) place it at (2,1).
				transform.position = transform2.position + trans;
			}
			else if (!orb1.isAlive && orb2.isAlive)
			{
				transform.position = transform2.position;
			}
			else if (orb1.isAlive && !orb2.isAlive)
			{
				transform.position = transform1.position;
			}
		}
	}
}
