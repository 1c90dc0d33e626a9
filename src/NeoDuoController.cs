/*
 * Starts the front end. It caps the frame rate at 60, seeds sound and tutorial preferences on
 * first run, and applies the saved volumes to the audio mixer. It then hides the game object and
 * shows either the title screen or zone select. It signs the user into the game services at start
 * and again whenever the app resumes, if the services are available and nobody is signed in yet.
 */
using UnityEngine;
using UnityEngine.Audio;

public class NeoDuoController : Singleton<NeoDuoController> {

    public AudioMixer mixer;
    
    public bool showTitlescreen = true;

    NeoDuoState state;
    public GameObject titleScreen;
    public GameObject zoneSelect;
    public GameObject game;

    protected NeoDuoController() { }

    //-------------------------------------
    // Start (Public)
    // Set player sounds on first play
    //-------------------------------------
    void Start () {
        Application.targetFrameRate = 60;

        // First time when player has no sound options
        if (!PlayerPrefs.HasKey ("Show Tutorial")) {            
            PlayerPrefs.SetFloat ("Music Volume", 0.0f);
            PlayerPrefs.SetFloat ("Effects Volume", 0.0f);
            PlayerPrefs.SetInt ("Show Tutorial", 1);
        }

        UpdateVolume ();
        game.SetActive (false);

        if (showTitlescreen) {
            ChangeState (NeoDuoState.Titlescreen);
        }
        else {
            ChangeState (NeoDuoState.ZoneSelect);
        }

        LoginUser ();
    }

    void LoginUser() {
        if (GameCenter.Instance.IsGameServicesAvailable () && !GameCenter.Instance.IsUserAuthenticated ()) {
            GameCenter.Instance.AuthenticateUser ();
        }
    }

    void OnApplicationPause (bool pauseStatus) {
        // A false pauseStatus means the app is resuming, so sign-in is tried again then.
        if (!pauseStatus) {
            LoginUser ();
        }
    }

    //-------------------------------------
    // ChangeState (Public)
    //-------------------------------------
    public void ChangeState (NeoDuoState state) {
        // Only the two front-end states are handled; any other value leaves both screens as they
        // are.
        switch (state) {
            case NeoDuoState.Titlescreen:
                titleScreen.SetActive (true);
                zoneSelect.SetActive (false);
                break;

            case NeoDuoState.ZoneSelect:
                titleScreen.SetActive (false);
                zoneSelect.SetActive (true);
                break;
        }
    }

    //-------------------------------------
    // UpdateVolume (Public)
    //-------------------------------------
    public void UpdateVolume () {
        float musicVolume = PlayerPrefs.GetFloat ("Music Volume");
        float effectsVolume = PlayerPrefs.GetFloat ("Effects Volume");
        mixer.SetFloat ("MusicVol", musicVolume);
        mixer.SetFloat ("EffectsVol", effectsVolume);
        // UI and effects share a volume toggle
        mixer.SetFloat ("UIVol", effectsVolume);
    }
}
