using UnityEngine;

/// <summary>
/// The level's flow: failing the mission once, and pausing and resuming the game.
/// </summary>
public class LevelControl : MonoBehaviour
{
	public MenuAnimate[] missionFailedAnimations;
	public MenuAnimate[] pauseAnimations;
	public MenuAnimate[] resumeAnimations;

	public static LevelControl control;

	protected bool failed;

	void Awake()
	{
		control = this;
	}

	public void MissionFailed()
	{
		if (!failed)
		{
			failed = true;
			MenuAnimate.PlayAll(missionFailedAnimations);
		}
	}

	/// <summary>
	/// Toggles between paused (timeScale 0) and running (timeScale 1).
	/// </summary>
	public void PauseGame()
	{
		if (Time.timeScale == 0f)
		{
			Time.timeScale = 1f;
			MenuAnimate.PlayAll(resumeAnimations);
		}
		else
		{
			Time.timeScale = 0f;
			MenuAnimate.PlayAll(pauseAnimations);
		}
	}
}
