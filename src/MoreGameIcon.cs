using UnityEngine;

public class MoreGameIcon : MonoBehaviour {

	public static bool shouldUpdate=false;

	// Use this for initialization
	void Start () {
		check ();
	}
	
	// Update is called once per frame
	void Update () {
		// Set from elsewhere to recheck the saved setting once; the flag is cleared before the
		// check.
		if (shouldUpdate) {
			shouldUpdate = false;
			check();
		}
	}

	/// <summary>
	/// A saved value of 1 hides the icon for good; nothing here shows it again.
	/// </summary>
	void check(){
		int mgi=PlayerPrefs.GetInt("more_game_icon",0);
		if (mgi == 1) {
			this.gameObject.SetActive(false);
		}
	}
}
