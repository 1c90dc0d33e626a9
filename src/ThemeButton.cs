using UnityEngine;

public class ThemeButton : MonoBehaviour
{
    public GameObject button;
    public GameObject unlock;

    /// <summary>
    /// Start resets to the locked view, so Unlock only sticks once Start has run.
    /// </summary>
    private void Start()
    {
        button.SetActive(false);
        unlock.SetActive(true);
    }

    public void Unlock()
    {
        button.SetActive(true);
        unlock.SetActive(false);
    }
}
