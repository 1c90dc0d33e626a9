/*
 * Binds two volume sliders to PlayerPrefs keys and asks the controller singleton to reapply volume
 * after each change. The reset button deletes the Player, Goals and Statistics saves, then raises
 * a static event so other screens can refresh.
 */
using UnityEngine;
using UnityEngine.UI;

public class SettingsWindow : MonoBehaviour
{
    #region MEMBER VARS (PUBLIC)

    public Slider musicVolumeSlider;
    public Slider effectsVolumeSlider;

    #endregion

    //======================================================

    #region MEMBER VARS (DELEGATES)

    public delegate void SimpleDelegate();
    /// <summary>
    /// Static, so subscribers such as ZoneSelect attach once for every instance. It is raised only
    /// after all three saves are deleted.
    /// </summary>
    public static event SimpleDelegate OnResetGame;

    #endregion

    //======================================================

    #region MONOBEHAVIOUR FUNCTIONS

    private void OnEnable()
    {
        // PlayerPrefs.GetFloat returns 0 for a missing key, so both sliders start at zero until a
        // volume is saved. Assigning value can also fire the change handlers below, which write
        // the same value back.
        musicVolumeSlider.value = PlayerPrefs.GetFloat("Music Volume");
        effectsVolumeSlider.value = PlayerPrefs.GetFloat("Effects Volume");
    }

    #endregion

    //======================================================

    #region SLIDER ONCHANGE FUNCTIONS

    public void OnMusicVolumeValueChanged(float value)
    {
        PlayerPrefs.SetFloat("Music Volume", value);
        Singleton<NeoDuoController>.Instance.UpdateVolume();
    }
    
    public void OnEffectsVolumeValueChanged(float value)
    {
        PlayerPrefs.SetFloat("Effects Volume", value);
        Singleton<NeoDuoController>.Instance.UpdateVolume();
    }

    #endregion

    //======================================================

    #region BUTTON ONCLICK FUNCTIONS

    public void OnResetGameButtonPressed()
    {
        // Player, Goals, Statistics
        Singleton<Player>.Instance.DeleteSave();
        // The three saves are deleted before the event fires, so handlers such as UpdateTopBar
        // read the cleared state.
        Singleton<Goals>.Instance.DeleteSave();
        Singleton<Statistics>.Instance.DeleteSave();

        if(OnResetGame != null)
        {
            OnResetGame();
        }
    }

    #endregion
}
