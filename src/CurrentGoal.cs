/// <summary>
/// Pairs a goal's ID with a completion flag; the ID is fixed at construction, while Completed can
/// be changed later through its setter.
/// </summary>
public class CurrentGoal
{
    private int goalID;
    private bool completed;

    public CurrentGoal(int goalID, bool completed)
    {
        this.goalID = goalID;
        this.completed = completed;
    }

    public int GoalID
    {
        get
        {
            return goalID;
        }
    }

    public bool Completed
    {
        get
        {
            return completed;
        }
        set
        {
            completed = value;
        }
    }
}
