using UnityEngine;

public class ThemeButton : MonoBehaviour
{
    public GameObject button;
    public GameObject unlock;
    private bool unlocked;

    /// <summary>
    /// Start shows the locked view, unless Unlock has already run.
    /// </summary>
    private void Start()
    {
        button.SetActive(unlocked);
        unlock.SetActive(!unlocked);
    }

    public void Unlock()
    {
        unlocked = true;
        button.SetActive(true);
        unlock.SetActive(false);
    }
}
