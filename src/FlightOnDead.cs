/*
 * Base death hook whose empty virtual OnDead is meant for overrides.
 */
using UnityEngine;

public class FlightOnDead : MonoBehaviour {

virtual public void OnDead(GameObject killer)
	{
		
		
	}

	void Start () {
	
	}
}
