using UnityEngine;

public class RateGameIcon : MonoBehaviour {

	public static bool shouldUpdate=false;

	// Use this for initialization
	void Start () {
		check ();
	}
	
	// Update is called once per frame
	void Update () {
		if (shouldUpdate) {
			shouldUpdate = false;
			check();
		}
	}

	/// <summary>
	/// A saved value of 1 hides this icon; any other value leaves it as it is.
	/// </summary>
	void check(){
		int mgi=PlayerPrefs.GetInt("rate_game_icon",0);
		if (mgi == 1) {
			this.gameObject.SetActive(false);
		}
	}
}
