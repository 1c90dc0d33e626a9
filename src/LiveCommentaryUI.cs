/*
 * Three mutually exclusive buttons choose the live commentary mode: off, audio only or facecam.
 * Each press handler ignores the mode that is already selected. Otherwise it plays a click,
 * records the new mode, recolours the buttons and tells the facecam helper to stop or start the
 * matching capture. The mode starts as off, and Start colours the buttons to match.
 */
using UnityEngine;
using UnityEngine.UI;

public class LiveCommentaryUI : MonoBehaviour {

    public Image offButton;
    public Image audioButton;
    public Image facecamButton;

    private enum CommentaryButton {
        OFF,
        Audio,
        Facecam
    }
    /// <summary>
    /// This field alone decides which button shows green, because SetButtonColours reads it. Set it
    /// before calling that method.
    /// </summary>
    CommentaryButton selectedButton = CommentaryButton.OFF;

    Color selected = Color.green;
    /// <summary>
    /// Unselected buttons show as white at half opacity, and the chosen one shows solid green.
    /// </summary>
    Color deselected = new Color (1.0f, 1.0f, 1.0f, 0.5f);

	//-------------------------------------
	// Start (Private)
	//-------------------------------------
    void Start () {
        SetButtonColours ();
    }

	//-------------------------------------
	// SetButtonColours (Private)
	//-------------------------------------
    void SetButtonColours () {
        // Turn all off
        offButton.color = deselected;
        audioButton.color = deselected;
        facecamButton.color = deselected;

        // Turn selected one on
        switch (selectedButton) {
            case CommentaryButton.OFF:
                offButton.color = selected;
                break;
            case CommentaryButton.Audio:
                audioButton.color = selected;
                break;
            case CommentaryButton.Facecam:
                facecamButton.color = selected;
                break;
        }
    }

	//-------------------------------------
	// OnOffButtonPressed (Public)
	//-------------------------------------
	public void OnOffButtonPressed () {
        // Pressing the button that is already selected does nothing, so there is no repeated click
        // sound and no repeated stop or start call.
        if (selectedButton != CommentaryButton.OFF) {
            AudioManager.Instance.Play ("UI Zone Button Click", 1.0f, 1.0f);

            selectedButton = CommentaryButton.OFF;
            SetButtonColours ();

            EveryplayHelper.Instance.StopFaceCam ();
        }
    }

	//-------------------------------------
	// OnAudioButtonPressed (Public)
	//-------------------------------------
	public void OnAudioButtonPressed () {
        if (selectedButton != CommentaryButton.Audio) {
            AudioManager.Instance.Play ("UI Zone Button Click", 1.0f, 1.0f);

            selectedButton = CommentaryButton.Audio;
            SetButtonColours ();

            EveryplayHelper.Instance.StartFaceCamAudioOnly ();
        }
    }

	//-------------------------------------
	// OnFacecamButtonPressed (Public)
	//-------------------------------------
	public void OnFacecamButtonPressed () {
        if (selectedButton != CommentaryButton.Facecam) {
            AudioManager.Instance.Play ("UI Zone Button Click", 1.0f, 1.0f);

            selectedButton = CommentaryButton.Facecam;
            SetButtonColours ();

            EveryplayHelper.Instance.StartFaceCam ();
        }
    }

}
