// Stand-in for the Everyplay replay recorder (Everyplay): recording is supported and becomes ready on a
// later frame; recording state is kept, and the replay and sharing screens are written to the log. The face cam's
// recording permission is granted on a later frame; its session (running, audio only, preview corner) is kept and
// each change written to the log.
using UnityEngine;

public static class Everyplay
{
    public delegate void ReadyForRecordingDelegate(bool enabled);
    public delegate void FaceCamRecordingPermissionDelegate(bool granted);

    public enum FaceCamPreviewOrigin
    {
        TopLeft,
        TopRight,
        BottomLeft,
        BottomRight
    }

    /// <summary>Raised on a later frame after a permission request, granted.</summary>
    public static event FaceCamRecordingPermissionDelegate FaceCamRecordingPermission;

    private static ReadyForRecordingDelegate readyForRecording;
    private static bool announced;
    private static bool ready;
    private static bool recording;
    private static bool faceCamRunning;
    private static bool faceCamAudioOnly;
    private static FaceCamPreviewOrigin previewOrigin = FaceCamPreviewOrigin.TopLeft;

    static Everyplay()
    {
        Engine.OnReset += () =>
        {
            readyForRecording = null;
            FaceCamRecordingPermission = null;
            announced = ready = recording = faceCamRunning = faceCamAudioOnly = false;
            previewOrigin = FaceCamPreviewOrigin.TopLeft;
        };
    }

    /// <summary>Raised on a later frame after the first subscription of a world, when recording is ready.</summary>
    public static event ReadyForRecordingDelegate ReadyForRecording
    {
        add
        {
            readyForRecording += value;
            if (!announced)
            {
                announced = true;
                Engine.NextFrame(() =>
                {
                    ready = true;
                    if (readyForRecording != null)
                    {
                        readyForRecording(true);
                    }
                });
            }
        }
        remove
        {
            readyForRecording -= value;
        }
    }

    public static bool IsSupported()
    {
        return true;
    }

    public static bool IsReadyForRecording()
    {
        return ready;
    }

    public static bool IsRecording()
    {
        return recording;
    }

    public static void StartRecording()
    {
        recording = true;
        Debug.Log("Everyplay: recording started");
    }

    public static void StopRecording()
    {
        recording = false;
        Debug.Log("Everyplay: recording stopped");
    }

    public static void Show()
    {
        Debug.Log("Everyplay: the replays screen is shown");
    }

    public static void ShowSharingModal()
    {
        Debug.Log("Everyplay: the sharing screen is shown");
    }

    public static void FaceCamRequestRecordingPermission()
    {
        Engine.NextFrame(() =>
        {
            if (FaceCamRecordingPermission != null)
            {
                FaceCamRecordingPermission(true);
            }
        });
    }

    public static void FaceCamSetAudioOnly(bool audioOnly)
    {
        if (faceCamAudioOnly != audioOnly)
        {
            faceCamAudioOnly = audioOnly;
            Debug.Log("Everyplay: face cam " + FaceCamMode());
        }
    }

    public static void FaceCamStartSession()
    {
        if (!faceCamRunning)
        {
            faceCamRunning = true;
            Debug.Log("Everyplay: face cam session started " + FaceCamMode());
        }
    }

    public static void FaceCamStopSession()
    {
        if (faceCamRunning)
        {
            faceCamRunning = false;
            Debug.Log("Everyplay: face cam session stopped");
        }
    }

    public static void FaceCamSetPreviewOrigin(FaceCamPreviewOrigin origin)
    {
        if (previewOrigin != origin)
        {
            previewOrigin = origin;
            Debug.Log("Everyplay: face cam preview moved to " + origin);
        }
    }

    private static string FaceCamMode()
    {
        return faceCamAudioOnly ? "audio only" : "with the camera";
    }
}
