/*
 * Destroys its own GameObject LifeTime seconds after Start runs.
 */
using UnityEngine;

public class DeadTime : MonoBehaviour {
	public float LifeTime = 3f;
	void Start () {
			Destroy(gameObject, LifeTime);
			
	}
	
	void Update () {
		
	}
}
