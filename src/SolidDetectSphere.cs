/*
 * Detaches from its parent and follows the given flight every physics step. On collision it adds
 * velocity to that flight pointing away from the contact point, and it destroys itself once the
 * flight is gone.
 */
using UnityEngine;

public class SolidDetectSphere : BaseBehaviour {

	public FlightSystem flight;
	public int[] ignoreLayers;
	public float pushAwayStrength;

	void Awake() {
		BaseAwake();
		foreach (int setLayer in ignoreLayers) {
			Physics.IgnoreLayerCollision(gameObject.layer, setLayer);
		}
		myTransform.parent = null;
	}

	void FixedUpdate () {
		if (flight != null) {
			myTransform.position = flight.myTransform.position;
			myTransform.rotation = flight.myTransform.rotation;
		} else {
			Destroy(gameObject);
		}
	}

	void OnCollisionEnter(Collision collision) {
		Rigidbody flightBody = flight.rigidbody;
		Vector3 pushAwayVector = flight.myTransform.position - collision.contacts[0].point;
		flightBody.velocity += pushAwayVector.normalized * pushAwayStrength;
	}
}
