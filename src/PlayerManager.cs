using UnityEngine;

/// <summary>
/// Awake caches the controller and the indicator. RequireComponent makes sure both exist on this
/// object.
/// </summary>
[RequireComponent (typeof (PlayerDead))]
[RequireComponent (typeof (RadarSystem))]
[RequireComponent (typeof (PlayerController))]
[RequireComponent (typeof (Indicator))]

public class PlayerManager : MonoBehaviour {
	
	[HideInInspector]
	public PlayerController PlayerControl;

    [HideInInspector]
    public Indicator Indicate;

	void Awake () {
		Indicate = GetComponent<Indicator>();
		PlayerControl = GetComponent<PlayerController>();
	}

	void Start () {
    }

	void Update () {
	}
	
}
