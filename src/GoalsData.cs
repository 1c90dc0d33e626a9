/*
 * Serializable holder for three goal completion flags.
 */
using System;

[Serializable]
class GoalsData
{
    public bool goalOneCompleted;
    public bool goalTwoCompleted;
    public bool goalThreeCompleted;
}
