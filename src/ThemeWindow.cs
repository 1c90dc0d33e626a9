/*
 * Lets the player pick a background theme from buttons unlocked by player level or by having
 * reviewed. UpdateThemes unlocks the buttons on Awake and on each enable. A click changes the
 * Background theme, replays that theme's explosion, makes its icon non-interactable and moves one
 * shared highlight under it. Awake sets square up as the starting selection.
 */
using UnityEngine;
using UnityEngine.UI;

public class ThemeWindow : MonoBehaviour
{
    #region MEMBER VARS (PUBLIC)

    // Theme Buttons
    public ThemeButton triangleButton;
    public ThemeButton starButton;
    public ThemeButton torusButton;
    public ThemeButton exclusiveButton;

    // Button icons - to be enabled/disabled depending on selection
    public Button square;
    public Button triangle;
    public Button star;
    public Button torus;
    public Button exclusive;

    // Explosions
    public GameObject squareExplosion;
    public GameObject triangleExplosion;
    public GameObject starExplosion;
    public GameObject torusExplosion;

    /// <summary>
    /// Compared with &gt;= against the player level, so at level 10 both triangle and star are
    /// unlocked.
    /// </summary>
    public int triangleUnlockLevel = 5;
    public int starUnlockLevel = 10;
    public int torusUnlockLevel = 15;

    // Background
    public Background background;

    // Selection Highlighter
    public RectTransform themeSelectHighlight;

    #endregion

    //======================================================

    #region MONOBEHAVIOUR FUNCTIONS

    private void Awake()
    {
        UpdateThemes();

        square.interactable = false;
        MoveHighlight(square);
    }

    /// <summary>
    /// Reparents the single highlight to the chosen button and centres it there. As first sibling
    /// it draws behind the button's other children.
    /// </summary>
    private void MoveHighlight(Button button)
    {
        themeSelectHighlight.parent = button.transform;
        themeSelectHighlight.localPosition = Vector3.zero;
        themeSelectHighlight.SetAsFirstSibling();
    }

    private void OnEnable()
    {
        UpdateThemes();
    }

    #endregion

    //======================================================

    #region VISIBILITY FUNCTIONS

    public void UpdateThemes()
    {
        // Only ever calls Unlock; this method never locks a button again.
        if(Singleton<Player>.Instance.Level >= triangleUnlockLevel)
        {
            triangleButton.Unlock();
        }
        if(Singleton<Player>.Instance.Level >= starUnlockLevel)
        {
            starButton.Unlock();
        }
        if(Singleton<Player>.Instance.Level >= torusUnlockLevel)
        {
            torusButton.Unlock();
        }
        if(Singleton<Player>.Instance.HasReviewed)
        {
            exclusiveButton.Unlock();
        }
    }

    #endregion

    //======================================================

    #region BUTTON ONCLICK FUNCTIONS

    public void ThemeButtonOnClick(int themeID)
    {
        // Clicking the current theme does nothing. Otherwise all four icons are made clickable
        // first, so for the four matched themes only the chosen one ends non-interactable.
        if((int)background.Theme != themeID)
        {
            square.interactable = true;
            triangle.interactable = true;
            star.interactable = true;
            torus.interactable = true;

            switch ((Theme)themeID)
            {

                case Theme.Square:
                
                    // Deactivating first means SetActive(true) re-enables the effect even when it
                    // is still active from an earlier click.
                    squareExplosion.SetActive(false);
                    squareExplosion.SetActive(true);

                    square.interactable = false;
                    MoveHighlight(square);

                    break;

                case Theme.Triangle:
                    
                    triangleExplosion.SetActive(false);
                    triangleExplosion.SetActive(true);

                    triangle.interactable = false;
                    MoveHighlight(triangle);

                    break;

                case Theme.Star:
                    
                    starExplosion.SetActive(false);
                    starExplosion.SetActive(true);

                    star.interactable = false;
                    MoveHighlight(star);

                    break;

                case Theme.Torus:

                    torusExplosion.SetActive(false);
                    torusExplosion.SetActive(true);

                    torus.interactable = false;
                    MoveHighlight(torus);

                    break;

            }

            // Runs after the switch, so a themeID matching no case still changes the background
            // while every icon stays clickable and the highlight stays put.
            background.ChangeTheme(themeID);
        }
    }

    #endregion
}
