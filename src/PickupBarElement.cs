/*
 * One slot of the pickup bar; its highlight starts hidden, and Highlighted shows or hides it.
 */
using UnityEngine;

public class PickupBarElement : MonoBehaviour
{
    public GameObject highlight;

	void Start () 
    {
        highlight.SetActive(false);
	}

    public void Highlighted(bool isHighlighted)
    {
        // enable / disable the highlight
        if (isHighlighted)
        {
            highlight.SetActive(true); 
        }
        else
        {
            highlight.SetActive(false);
        }
    }
}
