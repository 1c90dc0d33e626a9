/*
 * Holds a fixed goal definition: its level, display text, goal type, and the statistic it tracks
 * with a target value that defaults to 1. Nothing in the class measures progress; it only exposes
 * these values through read-only properties set once in the constructor.
 */
using UnityEngine.UI;

public class Goal
{
    private GoalType goalType;
    private Statistic statistic;
    private int goalValue;
    private int level;
    private string description;

    public Goal(int level, string description, GoalType goalType, Statistic statistic, int goalValue = 1)
    {
        this.level = level;
        this.description = description;
        this.goalType = goalType;
        this.statistic = statistic;
        this.goalValue = goalValue;
    }

    public GoalType GoalType
    {
        get     
        {
            return goalType;
        }
    }

    public Statistic Statistic
    {
        get
        {
            return statistic;
        }
    }

    public int GoalValue
    {
        get
        {
            return goalValue;
        }
    }

    public int Level
    {
        get
        {
            return level;
        }
    }

    public string Description
    {
        get
        {
            return description;
        }
    }
}
