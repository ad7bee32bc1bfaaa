/*
 * Tracks a set of scene objects and completes the goal once every one of them has been destroyed.
 * With disableBegin, Start hides the objects until ActivateGoal shows them again. FixedUpdate
 * polls the array while the goal is active, and CheckpointComplete destroys whatever remains.
 */
using UnityEngine;

public class LG_Eliminate : LevelGoal
{
	public GameObject[]	eliminateThese;
	public string		eliminateName;
	public bool			disableBegin;

	/// <summary>
	/// One flag per slot, sized in Start, so that each destroyed object is counted only once even
	/// though polling repeats every step.
	/// </summary>
	protected bool[]	destroyed;
	protected int		destructionCount;
	protected bool		ENABLED;

	public override void ActivateGoal()
	{
		base.ActivateGoal();

		if (disableBegin)
		{
			ENABLED = true;
			for (int i = 0; i < eliminateThese.Length; ++i)
				eliminateThese[i].SetActive(true);
		}
	}

	public override void CheckpointComplete()
	{	// Delete everything
		foreach (GameObject go in eliminateThese)
			Destroy(go);
	}

	protected void EliminateUpdate()
	{
		for (int i = 0; i < eliminateThese.Length; ++i)
		{
			// A destroyed Unity object compares equal to null, so the emptied slot shows that the
			// object is gone.
			if (eliminateThese[i] == null && !destroyed[i])
			{
				destroyed[i] = true;
				++destructionCount;
				if (destructionCount == eliminateThese.Length)
					CompleteGoal();
			}
		}
	}
	
	void FixedUpdate()
	{
		if (goalIsActive)
		{
			EliminateUpdate();
		}
	}
	
	public override string GoalProgress()
	{
		return "Eliminate " + eliminateName + " ( " + destructionCount + " / " + eliminateThese.Length + " )";
	}

	void Start()
	{
		destroyed = new bool[eliminateThese.Length];
		// ENABLED stops Start from hiding objects again when ActivateGoal has already run before
		// Start.
		if (disableBegin && !ENABLED)
		{
			for (int i = 0; i < eliminateThese.Length; ++i)
				eliminateThese[i].SetActive(false);
		}
	}
}
