using UnityEngine;

/// <summary>
/// After the base click handling, pauses the game through the scene's LevelControl.
/// </summary>
public class PauseButton : MenuButton
{
	public override void ClickOn (Touch t)
	{
		base.ClickOn (t);
		
		FindObjectOfType<LevelControl>().PauseGame();
	}
}
