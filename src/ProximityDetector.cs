using UnityEngine;

public class ProximityDetector : MonoBehaviour
{
    /// <summary>
    /// Counts a close call for the player.
    /// </summary>
    /// <param name="other"></param>
    void OnTriggerExit2D(Collider2D other)
    {
        // If the bullet left the range
        if (other.tag == "Player")
        {
            PlayerShip player = other.gameObject.GetComponent<PlayerShip>();

            // Each exit of the player counts exactly once: as an escape bounce right after a
            // rebound, otherwise, including a missing PlayerShip, as a close call.
            if (player != null
                && player.ReboundedRecently() == true)
            {
                Singleton<Statistics>.Instance.AddToStatistic(Statistic.EscapeBounces, 1);
            }
            else
            {
                Singleton<Statistics>.Instance.AddToStatistic(Statistic.CloseCalls, 1);
            }
        }
    }
}
