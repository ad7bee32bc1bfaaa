/*
 * Hooks this object's Destructable destruction event so that it reports mission failure to
 * LevelControl.
 */
using UnityEngine;

public class PlayerDeath : MonoBehaviour
{
	void Awake()
	{
		var dest = gameObject.GetComponent<Destructable>();
		dest.onDestroy += PlayerDead;
	}
	
	public void PlayerDead()
	{
		LevelControl.control.MissionFailed();
	}
}
