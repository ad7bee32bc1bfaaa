using UnityEngine;

/// <summary>
/// Keeps the score; game over fails the mission through LevelControl.
/// </summary>
public class GameManager : MonoBehaviour
{
	public int score;

	public void AddScore(int add)
	{
		score += add;
	}

	public void GameOver()
	{
		LevelControl.control.MissionFailed();
	}
}
