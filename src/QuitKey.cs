/*
 * Quits the application when the chosen key is pressed down.
 */
using UnityEngine;

public class QuitKey : MonoBehaviour {

	public KeyCode quitKey;

	void Update() {
		if (Input.GetKeyDown(quitKey)) {
			Application.Quit();
		}
	}
}
