/*
 * Trigger zone that grabs one tagged FlightSystem, blocks its input and turns it toward the zone's
 * rotation each physics step until it leaves. The static taken flag is shared by all zones, so
 * only one craft is held at a time across them.
 */
using System;
using UnityEngine;
using Object = UnityEngine.Object;

public class PushBackZone : BaseBehaviour {

	public string pushTag;
	public float pushRotate;

	protected FlightSystem rotateThis;
	public static bool taken;

	void FixedUpdate() {
		if (rotateThis != null) {
			rotateThis.myTransform.rotation = Quaternion.Lerp(rotateThis.myTransform.rotation, myTransform.rotation, pushRotate * Time.fixedDeltaTime);
			rotateThis.mainRot = rotateThis.myTransform.rotation;
		}
	}

	void OnTriggerExit(Collider other) {
		if (rotateThis != null && other.gameObject.tag == pushTag) {
			rotateThis.preventInput = false;
			rotateThis = null;
			taken = false;
		}
	}

	void OnTriggerStay(Collider other) {
		if (!taken && other.gameObject.tag == pushTag) {
			rotateThis = other.GetComponent<FlightSystem>();
			rotateThis.preventInput = true;
			taken = true;
		}
	}
}
