using UnityEngine;

/// <summary>
/// On death, ends the game through the scene's GameManager before the base death handling.
/// </summary>
public class PlayerDead : FlightOnDead 
{
	public override void OnDead (GameObject killer)
	{
		FindObjectOfType<GameManager>().GameOver();
		base.OnDead (killer);
	}
	
	void Start () 
	{		
	}
}
