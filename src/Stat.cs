/*
 * Fills one row of a statistics display by setting its name and value text and tinting the row's
 * own Image background.
 */
using UnityEngine;
using UnityEngine.UI;

public class Stat : MonoBehaviour {

    public Text statName;
    public Text statValue;

    private Image background;

    void Awake()
    {
        // SetColour uses this cached Image, so it only works after Awake has run.
        background = GetComponent<Image>();
    }

    public void SetName(string name)
    {
        statName.text = name;

    }

    public void SetValue(string value)
    {
        statValue.text = value;
    }

    public void SetColour(Color colour)
    {
        background.color = colour;
    }
}
