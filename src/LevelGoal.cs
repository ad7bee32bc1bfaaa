/*
 * Base for level goals: ActivateGoal sets goalIsActive, and CompleteGoal clears it and reports to
 * LevelGoalManager.goalManager.
 */
using UnityEngine;

public class LevelGoal : MonoBehaviour
{
	public string goalName;

	protected bool	goalIsActive;

	public virtual void ActivateGoal()
	{
		goalIsActive = true;
	}

	public virtual void CheckpointComplete()
	{

	}

	public virtual void CompleteGoal()
	{
		goalIsActive = false;
		LevelGoalManager.goalManager.CompleteGoal(this);
	}

	public virtual string GoalProgress()
	{
		return string.Empty;
	}
}
