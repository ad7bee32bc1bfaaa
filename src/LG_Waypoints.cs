/*
 * Leads the player through waypoints in order. Awake and CheckpointComplete find the
 * PlayerFlightInput transform as the target, then hide every waypoint and set its scale to zero.
 * ActivateGoal shows them all and adds the first one to the tag's team objects. Each FixedUpdate
 * turns the remaining waypoints toward the target and grows them, with the current one growing to
 * activeScale. Reaching the current waypoint plays a sound, hides it and advances the index, and
 * passing the last one completes the goal.
 */
using UnityEngine;

public class LG_Waypoints : LevelGoal
{
	public Transform[]	waypoints;
	public string		waypointName;
	public Transform	target;
	public float		waypointRange;
	public float		activeScale;
	public float		rescaleSpeed;

	public GameSound	waypointReached;

	protected int		currentIndex;
	
	/// <summary>
	/// Team looked up from this object's tag; each waypoint becomes current, it is added to the
	/// team's objects.
	/// </summary>
	protected TeamManager.Team	foundTeam;

	public override void ActivateGoal()
	{
		foundTeam = TeamManager.GetMyTeam(gameObject.tag);
		if (waypoints.Length > 0)
			foundTeam.teamObjects.Add(waypoints[0]);

		foreach (Transform tran in waypoints)
			tran.gameObject.SetActive(true);
		base.ActivateGoal();
	}

	void Awake()
	{
		WaypointsAwake();
	}

	public override void CheckpointComplete()
	{
		WaypointsAwake();
	}

	void FixedUpdate()
	{
		if (goalIsActive)
		{
			WaypointsUpdate();
		}
	}
	
	public override string GoalProgress()
	{
		if (waypoints.Length > 1)
			return "Reach next " + waypointName + " ( " + currentIndex + " / " + waypoints.Length + " )";
		else
			return "Reach " + waypointName;
	}

	protected void WaypointsAwake()
	{
		target = FindObjectOfType<PlayerFlightInput>().transform;
		
		foreach (Transform tran in waypoints)
		{
			tran.gameObject.SetActive(false);
			tran.localScale = Vector3.zero;
		}
	}

	protected void WaypointsUpdate()
	{
		// Starting at currentIndex skips waypoints already reached and hidden.
		for (int i = currentIndex; i < waypoints.Length; ++i)
		{
			if(target != null){waypoints[i].LookAt(target.position);}
			float targetScale = 1f;
			if (i == currentIndex)
				targetScale = activeScale;
			// Scale only grows and is clamped: with rescaleSpeed 2 and fixedDeltaTime 0.02, it
			// rises 0.04 per step until it reaches targetScale.
			if (waypoints[i].localScale.x < targetScale)
			{
				Vector3	scale = Vector3.zero;
				scale.x = Mathf.Min(waypoints[i].localScale.x + Time.fixedDeltaTime * rescaleSpeed, targetScale);
				scale.y = scale.x;
				scale.z = scale.x;
				waypoints[i].localScale = scale;
			}
		}

		// currentIndex is valid here because CompleteGoal clears goalIsActive, which stops these
		// updates once the last waypoint is reached.
		Transform	currentWay = waypoints[currentIndex];
		if(target != null)
		{
			Vector3 towards = currentWay.position - target.position;
			// Comparing squared lengths avoids a square root; with waypointRange 10, a squared
			// distance under 100 counts as reached.
			if (towards.sqrMagnitude < waypointRange * waypointRange)
			{
				waypointReached.Play(currentWay.position);
				currentWay.gameObject.SetActive(false);
				++currentIndex;
				if (currentIndex >= waypoints.Length)
					CompleteGoal();
				else
					foundTeam.teamObjects.Add(waypoints[currentIndex]);
			}
		}
	}
}
