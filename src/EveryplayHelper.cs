/*
 * Wraps the Everyplay API as a scene singleton for gameplay recording, replay browsing and
 * face-cam capture. Start subscribes to the recording-ready and face-cam permission events. A
 * face-cam session therefore begins only after StartFaceCam or StartFaceCamAudioOnly requests
 * permission and a granted answer reaches CheckForRecordingPermission.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class EveryplayHelper : Singleton<EveryplayHelper>
{
    protected EveryplayHelper() { } // guarantee this will be always a singleton only - can't use the constructor!

    // Use this for initialization
    void Start()
    {
        Everyplay.ReadyForRecording += OnReadyForRecording;
        Everyplay.FaceCamRecordingPermission += CheckForRecordingPermission;
    }

    public void MoveFacecamForInGame()
    {
        Everyplay.FaceCamSetPreviewOrigin(Everyplay.FaceCamPreviewOrigin.BottomLeft);
    }

    public void MoveFacecamForTitle()
    {
        Everyplay.FaceCamSetPreviewOrigin(Everyplay.FaceCamPreviewOrigin.BottomRight);
    }

    void OnReadyForRecording(bool enabled)
    {
        if (enabled)
        {
        }
    }

    public void Show()
    {
        Everyplay.Show();
    }

    public void StartRecording()
    {
        // Does nothing unless Everyplay reports it is ready, so callers need no readiness check of
        // their own.
        if (Everyplay.IsReadyForRecording())
        {
            Everyplay.StartRecording();
        }
    }

    public void StopRecording()
    {
        // Guarded by IsRecording, so a stop without an active recording is skipped.
        if (Everyplay.IsRecording())
        {
            Everyplay.StopRecording();
        }
    }

    public bool IsSupported()
    {
        return Everyplay.IsSupported();
    }

    public bool IsFaceCamSupported()
    {
        return false;
    }

    public void ShowSharingModal()
    {
        Everyplay.ShowSharingModal();
    }

    public void StartFaceCam()
    {
        // The mode is set before the permission request because the session is started later, from
        // the permission callback, with whatever mode is current at that point.
        Everyplay.FaceCamSetAudioOnly(false);
        Everyplay.FaceCamRequestRecordingPermission();
    }

    public void StopFaceCam()
    {
        Everyplay.FaceCamStopSession();
    }

    public void StartFaceCamAudioOnly()
    {
        Everyplay.FaceCamSetAudioOnly(true);
        Everyplay.FaceCamRequestRecordingPermission();
    }

    private void CheckForRecordingPermission(bool granted)
    {
        // You can receive the user's response here.
        if (granted)
        {
            Debug.Log("Microphone access was granted");
            Everyplay.FaceCamStartSession();
        }
        else
        {
            Debug.Log("Microphone access was DENIED");
        }
    }
}
