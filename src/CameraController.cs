using UnityEngine;
using UnityStandardAssets.ImageEffects;

/// <summary>
/// Sits on the main camera and switches its image effects: bloom over the menus, blur behind the
/// pause screen.
/// </summary>
public class CameraController : Singleton<CameraController>
{
    protected CameraController() { } // guarantee this will be always a singleton only - can't use the constructor!

    public void BloomOn()
    {
        GetComponent<BloomOptimized>().enabled = true;
    }

    public void BloomOff()
    {
        GetComponent<BloomOptimized>().enabled = false;
    }

    public void Blur()
    {
        GetComponent<BlurOptimized>().enabled = true;
    }

    public void UnBlur()
    {
        GetComponent<BlurOptimized>().enabled = false;
    }
}
