// Stand-in for the Everyplay replay recorder (Everyplay): recording is supported and becomes ready on a
// later frame; recording state is kept, and the replay and sharing screens are written to the log.
using UnityEngine;

public static class Everyplay
{
    public delegate void ReadyForRecordingDelegate(bool enabled);

    private static ReadyForRecordingDelegate readyForRecording;
    private static bool announced;
    private static bool ready;
    private static bool recording;

    static Everyplay()
    {
        Engine.OnReset += () =>
        {
            readyForRecording = null;
            announced = ready = recording = false;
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

    public static void FaceCamStartSession()
    {
        Debug.Log("Everyplay: face cam session started");
    }
}
