/*
 * Spins its object every physics step; Axis is in degrees per second.
 */
using UnityEngine;

public class Wheel : MonoBehaviour {

	public Vector3 Axis = Vector3.one;

	void FixedUpdate () {
		transform.Rotate(Axis * Time.fixedDeltaTime);
	}
	
	void Start () {
	
	}

}
