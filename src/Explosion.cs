/*
 * On Start, plays one random clip from Sounds here and pushes every rigidbody within Radius
 * outward with Force, using an upward modifier of 3.
 */
using UnityEngine;

public class Explosion : MonoBehaviour {
	
	public int Force;
	public int Radius;
	public AudioClip[] Sounds;
	// Use this for initialization
	void Start () {
		Vector3 explosionPos = transform.position;
		Collider[] colliders = Physics.OverlapSphere(explosionPos, Radius);
		if (Sounds.Length > 0)
		AudioSource.PlayClipAtPoint(Sounds[Random.Range(0,Sounds.Length)],transform.position);
		
		foreach (Collider hit in colliders) {
	     	if (hit.rigidbody != null)
	         hit.rigidbody.AddExplosionForce(Force, explosionPos, Radius, 3f);
	 	} 
	}
}
