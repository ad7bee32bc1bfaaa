/*
 * Moves a sprite onto this object's screen position while the flight view's active camera is the
 * assigned one, and hides it otherwise.
 */
using UnityEngine;

public class ThirdPersonIndicator : BaseBehaviour {
	
	public Camera useCam;
	public FlightView view;
	public SpriteRenderer targetRenderer;
	protected Transform moveThis;
	
	void Awake () {
		BaseAwake();
		moveThis = targetRenderer.transform;
	}
	
	void FixedUpdate () {
		if (view.GetActiveCamera() == useCam) {
			if (!targetRenderer.enabled) targetRenderer.enabled = true;
			Vector3 screenPos = useCam.WorldToScreenPoint(myTransform.position);
			// Pixels become fractions: x=960 on a 1920-wide screen gives 0.5, which maps to midway
			// between the menu's left and right.
			screenPos.x = screenPos.x / Screen.width;
			screenPos.y = screenPos.y / Screen.height;
			Vector3 localPos = moveThis.localPosition;
			if (MenuManager.menu.right != 0f) {
				localPos.x = MenuManager.menu.left + (screenPos.x * (MenuManager.menu.right - MenuManager.menu.left));
				localPos.y = MenuManager.menu.bottom + (screenPos.y * (MenuManager.menu.top - MenuManager.menu.bottom));
				moveThis.localPosition = localPos;
			}
			// Rolls the sprite to match the object's z rotation.
			moveThis.eulerAngles = new Vector3(0f,0f,myTransform.eulerAngles.z);
		}
		else {
			if (targetRenderer.enabled) targetRenderer.enabled = false;
		}
	}
}
