using UnityEngine;

/// <summary>
/// Holds one ThemeController a Theme; only the current theme's particles emit. Square is the
/// starting theme.
/// </summary>
public class Background : Singleton<Background>
{
    /// <summary>
    /// One a Theme, in the enum's order: Square, Triangle, Star, Torus.
    /// </summary>
    public ThemeController[] themes;

    private Theme theme = Theme.Square;

    protected Background() { } // guarantee this will be always a singleton only - can't use the constructor!

    public Theme Theme
    {
        get { return theme; }
    }

    private void Start()
    {
        foreach (ThemeController themeController in themes)
        {
            themeController.DisableEmission();
        }

        themes[(int)theme].EnableEmission();
    }

    public void ChangeTheme(int themeID)
    {
        ChangeTheme((Theme)themeID);
    }

    public void ChangeTheme(Theme newTheme)
    {
        themes[(int)theme].DisableEmission();
        theme = newTheme;
        themes[(int)theme].EnableEmission();
    }

    public void ChangeColour(BackgroundColour colour)
    {
        themes[(int)theme].ChangeColour(colour);
    }

    public void ChangeToStartColour()
    {
        themes[(int)theme].ChangeColour(themes[(int)theme].startColour);
    }
}
