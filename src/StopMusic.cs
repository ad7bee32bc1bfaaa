/*
 * Asks the shared music manager to stop the music on start.
 */
using UnityEngine;

public class StopMusic : MonoBehaviour {

	void Start() {
		MusicManager.manager.StopMusic();
	}
}
