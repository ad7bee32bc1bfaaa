using UnityEngine;

/// <summary>
/// Runs the level's goals in order: the first is activated at start and the next when one
/// completes; the last one completes the mission. The active goal's progress is shown top right,
/// a completed goal's name in the middle for showTime.
/// </summary>
public class LevelGoalManager : MonoBehaviour
{
	public LevelGoal[] goals;
	public LevelGoalGUI goalGUI;
	public MenuAnimate[] missionCompleteAnimations;

	[HideInInspector]
	public int currentGoal;

	public static LevelGoalManager goalManager;

	void Awake()
	{
		goalManager = this;
	}

	void Start()
	{
		if (goals.Length > 0)
		{
			goals[0].ActivateGoal();
		}
	}

	public void CompleteGoal(LevelGoal goal)
	{
		if (goalGUI != null)
		{
			SetTexts(goalGUI.middleMessages, goal.goalName);
			goalGUI.showTimer = goalGUI.showTime;
		}
		currentGoal++;
		if (currentGoal < goals.Length)
		{
			goals[currentGoal].ActivateGoal();
		}
		else
		{
			MenuAnimate.PlayAll(missionCompleteAnimations);
		}
	}

	protected void SetTexts(TextMesh[] texts, string text)
	{
		foreach (TextMesh textMesh in texts)
		{
			textMesh.text = text;
		}
	}

	void Update()
	{
		if (goalGUI != null)
		{
			SetTexts(goalGUI.topRightMessages, currentGoal < goals.Length ? goals[currentGoal].GoalProgress() : string.Empty);
			if (goalGUI.showTimer > 0f)
			{
				goalGUI.showTimer -= Time.deltaTime;
				if (goalGUI.showTimer <= 0f)
				{
					SetTexts(goalGUI.middleMessages, string.Empty);
				}
			}
		}
	}
}
