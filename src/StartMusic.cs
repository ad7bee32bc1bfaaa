/*
 * Asks the shared music manager to play the clip on start.
 */
using UnityEngine;

public class StartMusic : MonoBehaviour {

	public AudioClip musicClip;

	void Start() {
		MusicManager.manager.PlayMusic(musicClip);
	}
}
