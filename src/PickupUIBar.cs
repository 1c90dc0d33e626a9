/*
 * Builds one PickupBarElement slot for each pickup in GameController.Instance.PickupsNeeded and
 * highlights them in order as pickups arrive. Reset destroys the old slots, rebuilds the bar and
 * sets the counter back to zero. Start calls Reset, so GameController must already report the
 * needed count.
 */
using UnityEngine;
using System.Collections.Generic;

public class PickupUIBar : Singleton<PickupUIBar>
{
    public GameObject pickupBarElement;

    private int pickupsCollected;

    private List<PickupBarElement> elements = new List<PickupBarElement>();

    private float elementDistanceX = 65.0f;
    private float elementDistanceY = -25.0f;

    protected PickupUIBar()
    {
        // guarantee this will always be a singleton only - can't use the constructor!
    }

	void Start () 
    {
        Reset();
	}

    public void Reset()
    {
        pickupsCollected = 0;

        int perRow = 5;
        int totalPickups = GameController.Instance.PickupsNeeded;
        
        PickupBarElement[] toDestroy = new PickupBarElement[elements.Count];
        elements.CopyTo(toDestroy);

        foreach(PickupBarElement element in toDestroy)
        {
            Destroy(element.gameObject);
        }

        elements.Clear();

        for (int i = 0; i < totalPickups; i++)
        {
            GameObject element = Instantiate(pickupBarElement);
            element.transform.parent = transform;
            element.transform.localScale = Vector3.one;

            float xPos = 0.0f;
            float yPos = 0.0f;

            // The first five slots sit at x = i × 65 on y = 0, and later slots start again from x
            // = 0 one row down at y = -25. For i = 7 that is (130, -25); from i = 10 on, slots
            // keep extending the second row.
            if (i < perRow)
            {
                xPos = i * elementDistanceX;
            }
            else
            {
                xPos = (i - perRow) * elementDistanceX;
            }

            if (i >= perRow)
            {
                yPos = elementDistanceY;
            }

            element.GetComponent<RectTransform>().anchoredPosition = new Vector2(xPos, yPos);

            elements.Add(element.GetComponent<PickupBarElement>());
        }
    }

    public void PickupCollected()
    {
        // Collections beyond the needed count are ignored.
        if (pickupsCollected < GameController.Instance.PickupsNeeded)
        {
            elements[pickupsCollected].Highlighted(true);
            pickupsCollected++;
        }
    }
}
