/*
 * On Start, plays a random clip and spawns Num copies of Prefab near this position. Each copy is
 * destroyed after LifeTimeObject seconds, may be rescaled, and is pushed with a random force.
 */
using UnityEngine;

public class ExplosionObject : MonoBehaviour {
	public Vector3 Force;
	public GameObject Prefab;
	public int Num;
	public AudioClip[] Sounds;
	public bool RandomScale;
	public int Scale = 20;
	public float LifeTimeObject = 2f;
	// Use this for initialization
	void Start () {
		
		if (Sounds.Length > 0)
		AudioSource.PlayClipAtPoint(Sounds[Random.Range(0,Sounds.Length)],transform.position);
		if (Prefab != null) {
		
		for (int i=0;i<Num;i++) {
				// Integer ranges divided by 10 give offsets in 0.1 steps: x and z from -1.0 to
				// 0.9, and y from -1.0 to 1.9.
				Vector3 offset = new Vector3(Random.Range(-10,10), Random.Range(-10,20), Random.Range(-10,10)) / 10;
			GameObject gm = (GameObject) Instantiate(Prefab, transform.position + offset,transform.rotation);
			
				Destroy(gm, LifeTimeObject);
		
				float scale = Scale;
				if (RandomScale)
				{
					// Integer Range excludes its upper bound, so Scale 20 gives 1 to 19. A scale
					// of zero or less keeps the prefab's own size.
					scale = Random.Range(1,Scale);
				}
				if (scale > 0)
				{
					gm.transform.localScale = new Vector3(scale,scale,scale);
				}
			if (gm.rigidbody != null)
			{
				Vector3 ForceMult = new Vector3(Random.Range(-Force.x,Force.x),Random.Range(-Force.y,Force.y),Random.Range(-Force.z,Force.z));
				gm.rigidbody.AddForce(ForceMult);
				
			     
			}
		
				 
		}
		}
		
	}
}
