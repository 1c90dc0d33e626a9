/*
 * Switches the background particle emission for a theme, using either one system when isSinglePS
 * is set or five coloured systems of which one emits at a time. DisableEmission stops whichever
 * set is in use. EnableEmission restarts the single system or, in five-system mode, turns on
 * startColour's system through ChangeColour.
 */
using UnityEngine;

public class ThemeController : MonoBehaviour
{
    public bool isSinglePS = false;
    public PSEmissionController singlePS;


    public PSEmissionController bluePS;
    public PSEmissionController magentaPS;
    public PSEmissionController yellowPS;
    public PSEmissionController cyanPS;
    public PSEmissionController redPS;
    public BackgroundColour startColour;

    public void DisableEmission()
    {
        if (isSinglePS)
        {
            singlePS.DisableEmission();
        }
        else
        {
            bluePS.DisableEmission();
            magentaPS.DisableEmission();
            yellowPS.DisableEmission();
            cyanPS.DisableEmission();
            redPS.DisableEmission();
        }
    }

    public void EnableEmission()
    {
        if (isSinglePS)
        {
            singlePS.EnableEmission();
        }
        else
        {
            ChangeColour(startColour);
        }
    }

    public void ChangeColour(BackgroundColour colour)
    {
        if (!isSinglePS)
        {
            // All five are disabled first so only the chosen one emits after the switch; a colour
            // without a case leaves them all off, and in single mode the call does nothing.
            DisableEmission();
            switch (colour)
            {
                case BackgroundColour.Blue:
                    bluePS.EnableEmission();
                    break;
                case BackgroundColour.Cyan:
                    cyanPS.EnableEmission();
                    break;
                case BackgroundColour.Magenta:
                    magentaPS.EnableEmission();
                    break;
                case BackgroundColour.Red:
                    redPS.EnableEmission();
                    break;
                case BackgroundColour.Yellow:
                    yellowPS.EnableEmission();
                    break;
            }
        }
    }
}
