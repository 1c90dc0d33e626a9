using UnityEngine;
using System.Collections;

/// <summary>
/// Only one window is shown at a time. The old window slides up and out, then the new one rises
/// from below.
/// </summary>
public class MenuSystem : Singleton<MenuSystem> {

    public RectTransform windowsTransform;

    public Move goalsWindow;
    public Move statsWindow;
    public Move settingsWindow;
    public Move aboutWindow;

    Move oldWindow;
    Move newWindow;

    enum MenuState {
        Goals,
        Stats,
        Settings,
        About
    }
    /// <summary>
    /// Defaults to Goals, the first enum value, which matches the window activated in Awake.
    /// </summary>
    MenuState state;


    float moveTime = 0.25f;

    /// <summary>
    /// Windows enter from y = -1000, rest at 0 and leave at 1500, with x fixed at -100.
    /// </summary>
    Vector3 windowStartPosition = new Vector3 (-100.0f, -1000.0f, 0.0f);
    Vector3 windowMoveToPosition = new Vector3 (-100.0f, 0.0f, 0.0f);
    Vector3 windowEndPosition = new Vector3 (-100.0f, 1500.0f, 0.0f);

    //-------------------------------------
    // Constructor (Protected)
    //-------------------------------------
    protected MenuSystem () { } // guarantee this will be always a singleton only - can't use the constructor!

    //-------------------------------------
    // Awake (Private)
    //-------------------------------------
    void Awake () {
        // Only the goals window is activated here. The other windows are left in their scene
        // state.
        newWindow = goalsWindow;
        newWindow.gameObject.SetActive (true);
    }

    //-------------------------------------
    // ChangeState (Private)
    // Move to new window
    //-------------------------------------
    void ChangeState (MenuState newState) {
        state = newState;

        // Move windows - belonging to old button off screen
        oldWindow = newWindow;
        // Bring one up from below belonging to new button
        switch (newState) {
            case MenuState.Goals:
                newWindow = goalsWindow;
                break;
            case MenuState.Stats:
                newWindow = statsWindow;
                break;
            case MenuState.Settings:
                newWindow = settingsWindow;
                break;
            case MenuState.About:
                newWindow = aboutWindow;
                break;
        }

        // Started by name, so the string must match the MoveWindows method name.
        StartCoroutine ("MoveWindows");
    }

    //-------------------------------------
    // MoveWindows (IEnumerator)
    // Move windows up or down
    //-------------------------------------
    IEnumerator MoveWindows () {
        // Move old window. Use transform.localPosition not rectTransform.localPosition
        oldWindow.MoveTo (windowEndPosition, moveTime, 0.0f);
        // The old window fades to alpha 0 while moving. It is deactivated only after moveTime so
        // its tweens can finish.
        yield return new WaitForSeconds (moveTime);

        // Deactivate old game object, activate new one
        oldWindow.gameObject.SetActive (false);
        newWindow.gameObject.SetActive (true);

        // Don't leave a gap for the canvas group to kick in on after moving
        newWindow.transform.localPosition = windowStartPosition;

        // Move new window
        newWindow.MoveTo (windowMoveToPosition, moveTime, 1.0f);
    }

    //-------------------------------------
    // OnGoalsButtonPressed (Public)
    // Move to goals button
    //-------------------------------------
    public void OnGoalsButtonPressed () {
        if (state != MenuState.Goals) {
            ChangeState (MenuState.Goals);
            // The click sound plays only when the window actually changes.
            AudioManager.Instance.Play ("UI Zone Button Click", 1.0f, 1.0f);
        }
    }

    //-------------------------------------
    // OnStatsButtonPressed (Public)
    // Move to stats button
    //-------------------------------------
    public void OnStatsButtonPressed () {
        if (state != MenuState.Stats) {
            ChangeState (MenuState.Stats);
            AudioManager.Instance.Play ("UI Zone Button Click", 1.0f, 1.0f);
        }
    }

    //-------------------------------------
    // OnAboutButtonPressed (Public)
    // Move to about button
    //-------------------------------------
    public void OnAboutButtonPressed () {
        if (state != MenuState.About) {
            ChangeState (MenuState.About);
            AudioManager.Instance.Play ("UI Zone Button Click", 1.0f, 1.0f);
        }
    }

    //-------------------------------------
    // OnSettingsButtonPressed (Public)
    // Move to settings button
    //-------------------------------------
    public void OnSettingsButtonPressed () {
        if (state != MenuState.Settings) {
            ChangeState (MenuState.Settings);
            AudioManager.Instance.Play ("UI Zone Button Click", 1.0f, 1.0f);
        }
    }
}
