/*
 * Shows the player's level and three goals, each with a star, a highlight and an objective text,
 * read from the Player and Goals singletons. UpdateWindow draws the static view: at max level
 * every star is lit and each objective reads Max Level; otherwise each slot shows its goal and
 * whether it counts as completed. In the animating state, OnEnable also starts a coroutine that
 * lights this game's completed goals one by one and applies them through Goals. If that completes
 * them all, it redraws the window, keeping the OK button locked until the sequence ends.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class GoalsWindow : MonoBehaviour
{
    #region MEMBER VARS (PUBLIC)

    /// <summary>
    /// DisplayOnly marks goals completed this game straight away. DisplayAndAnimateCompleted leaves
    /// them unmarked so AnimateGoals can reveal them.
    /// </summary>
    public State state;

    /// <summary>
    /// Indexed 0 to 2 for goal slots 1 to 3, so it needs at least three entries.
    /// </summary>
    public Text[] objectives;
    public Text level;

    public Image star1, star2, star3;
    public Image highlight1, highlight2, highlight3;

    public Button OKButton;
    public Text buttonText;

    public Color starDefault = Color.white;
    public Color starCompleted = Color.yellow;

    public enum State
    {
        DisplayOnly = 0,
        DisplayAndAnimateCompleted = 1
    }

    #endregion

    //======================================================

    #region MONOBEHAVIOUR FUNCTIONS

    private void Awake()
    {
        UpdateWindow();
    }

    /// <summary>
    /// Awake has already drawn the window; this redraw picks up changes made while it was hidden.
    /// At max level there is nothing to animate, so it stops there.
    /// </summary>
    private void OnEnable()
    {
        UpdateWindow();

        if(Singleton<Player>.Instance.Level == Singleton<Player>.Instance.MaxLevel())
        {
            return;
        }

        if(state == State.DisplayAndAnimateCompleted)
        {
            AnimateRecentlyCompleted();
        }
    }

    #endregion

    //======================================================

    #region GOAL FUNCTIONS

    private void UpdateWindow()
    {
        level.text = "Level " + Singleton<Player>.Instance.Level;

        if(Singleton<Player>.Instance.Level == Singleton<Player>.Instance.MaxLevel())
        {
            SetStarState(1, true);
            SetStarState(2, true);
            SetStarState(3, true);

            objectives[0].text = "Max Level";
            objectives[1].text = "Max Level";
            objectives[2].text = "Max Level";

            return;
        }

        // Goals and SetStarState number the slots 1 to 3, hence the i - 1 index into objectives.
        for(int i = 1; i <= 3; ++i)
        {
            GoalInfo info = Singleton<Goals>.Instance.GetGoalInfo(i);

            objectives[i - 1].text = info.Description;

            bool bIsCompleted = info.Completed;

            // If goals are set to display only, but we completed one of them this game, check that
            if(!bIsCompleted && state == State.DisplayOnly)
            {
                int goalID = Singleton<Goals>.Instance.GetGoalID(i);

                if(Singleton<Goals>.Instance.IsGoalCompletedThisGame(goalID))
                {
                    bIsCompleted = true;
                }
            }

            SetStarState(i, bIsCompleted);
            SetObjectiveColour(objectives[i - 1], bIsCompleted);
        }
    }
    
    private void AnimateRecentlyCompleted()
    {
        StartCoroutine(AnimateGoals());
    }

    /// <summary>
    /// The first pass only locks the OK button and dims its text to alpha 100/255 (about 0.39), and
    /// only if some goal was completed this game. The second pass lights each such goal after a
    /// further 0.8 s, so two completed goals light at about 2.3 s and 3.1 s after the start.
    /// </summary>
    private IEnumerator AnimateGoals()
    {
        Color colour = buttonText.color;

        for(int i = 1; i <= 3; ++i)
        {
            int goalID = Singleton<Goals>.Instance.GetGoalID(i);

            if(Singleton<Goals>.Instance.IsGoalCompletedThisGame(goalID))
            {
                OKButton.interactable = false;
                colour.a = 100.0f/255.0f;
                buttonText.color = colour;
            }
        }
        
        yield return new WaitForSeconds(1.5f);

        for(int i = 1; i <= 3; ++i)
        {
            int goalID = Singleton<Goals>.Instance.GetGoalID(i);

            if(Singleton<Goals>.Instance.IsGoalCompletedThisGame(goalID))
            {
                yield return new WaitForSeconds(0.8f);

                SetStarState(i, true);
                SetObjectiveColour(objectives[i - 1], true);

                Singleton<AudioManager>.Instance.Play("Goal Completed");
            }
        }

        bool bChangeLevel = false;

        // Read before ApplyCompletedGoals, so the level-change choice reflects the goals as they
        // stood before being applied.
        if(Singleton<Goals>.Instance.AreAllGoalsCompleted())
        {
            bChangeLevel = true;
        }

        Singleton<Goals>.Instance.ApplyCompletedGoals();

        if(bChangeLevel)
        {
            yield return new WaitForSeconds(0.8f);

            // Redraws from the Player and Goals state left after ApplyCompletedGoals.
            UpdateWindow();

            Singleton<AudioManager>.Instance.Play("Level Completed");
        }

        // Reached on every run, even when no goal was completed, so the button always ends enabled
        // at full alpha.
        OKButton.interactable = true;
        colour.a = 255.0f/255.0f;
        buttonText.color = colour;
    }

    private void SetObjectiveColour(Text objective, bool isCompleted)
    {
        Color colour = objective.color;

        if(isCompleted)
        {
            // Completed objectives fade to alpha 50/255 (about 0.2) and lose their outline.
            // Incomplete ones return to full alpha with the outline on.
            colour.a = 50.0f/255.0f;
            objective.GetComponent<NicerOutline>().enabled = false;
        }
        else
        {
            colour.a = 255.0f/255.0f;
            objective.GetComponent<NicerOutline>().enabled = true;
        }

        objective.color = colour;
    }

    /// <summary>
    /// Any id other than 1 or 2 selects the third star and highlight.
    /// </summary>
    private void SetStarState(int id, bool completed)
    {
        Image image, highlight;

        if(id == 1)
        {
            image = star1;
            highlight = highlight1;
        }
        else if(id == 2)
        {
            image = star2;
            highlight = highlight2;
        }
        else // 3
        {
            image = star3;
            highlight = highlight3;
        }

        if(completed)
        {
            image.color = starCompleted;
            highlight.gameObject.SetActive(true);
        }
        else
        {
            image.color = starDefault;
            highlight.gameObject.SetActive(false);
        }
    }

    #endregion
}
