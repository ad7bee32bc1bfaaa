/*
 * Requires the player's death, target HUD, flight input and indicator components on the same
 * object, and caches the input and indicator components in Awake for other scripts.
 */
using UnityEngine;

[RequireComponent (typeof (PlayerDead))]
[RequireComponent (typeof (PlayerGUITargets))]
[RequireComponent (typeof (PlayerFlightInput))]
[RequireComponent (typeof (Indicator))]

public class PlayerManager : MonoBehaviour {
	
	[HideInInspector]
	public PlayerFlightInput PlayerControl;

    [HideInInspector]
    public Indicator Indicate;

	void Awake () {
		Indicate = GetComponent<Indicator>();
		PlayerControl = GetComponent<PlayerFlightInput>();
	}

	void Start () {
    }

	void Update () {
	}
	
}
