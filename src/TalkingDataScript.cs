/*
 * Keeps one persistent analytics object across scene loads; duplicates destroy themselves in Awake
 * and, because canDestory stays false for them, never start or end the analytics session.
 */
using UnityEngine;

public class TalkingDataScript : MonoBehaviour
{
	public string productId;
	private static TalkingDataScript Instance;
	private bool canDestory;
	
	void Awake ()
	{
		if (Instance != null) {
			canDestory = false;
			Destroy (this.gameObject);
			return;
		}
		
		Instance = this;
		DontDestroyOnLoad (this.gameObject);
		canDestory = true;
	}
	
	void Start ()
	{
		if (canDestory) {
			Debug.Log ("start...!!!!!!!!!!");
			TalkingDataGA.OnStart (productId, "Google");
			TDGAAccount.SetAccount (TalkingDataGA.GetDeviceId ());
		}
	}
	
	void OnDestroy ()
	{
		if (canDestory) {
			TalkingDataGA.OnEnd ();
			Debug.Log ("onDestroy");
		}
	}
}
