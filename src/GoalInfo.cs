/// <summary>
/// Read-only pair of a goal's display text and its completion flag, both fixed at construction.
/// </summary>
public class GoalInfo
{
    private string description;
    private bool completed;

    public GoalInfo(string description, bool completed)
    {
        this.description = description;
        this.completed = completed;
    }

    public string Description
    {
        get
        {
            return description;
        }
    }

    public bool Completed
    {
        get
        {
            return completed;
        }
    }
}
