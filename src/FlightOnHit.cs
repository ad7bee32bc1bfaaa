/*
 * When the other object's tag appears in Tag, plays a random SoundOnHit clip here and applies
 * Damage through this object's DamageManager, naming the other object as the source.
 */
using UnityEngine;

public class FlightOnHit : MonoBehaviour {

	public AudioClip[] SoundOnHit;
	public string[] Tag = new string[] { "Scene" };
	public int Damage = 100;
	void OnCollisionEnter(Collision collision) {
		
		bool hit = false;
		for (int i=0;i<Tag.Length;i++)
		{
			if (collision.gameObject.tag == Tag[i])
			{
				hit = true;
			}
		}
		if (hit)
		{
			
			if (SoundOnHit.Length > 0)
			AudioSource.PlayClipAtPoint(SoundOnHit[Random.Range(0,SoundOnHit.Length)],transform.position);
			
			if (GetComponent<DamageManager>() != null)
			{
				
				GetComponent<DamageManager>().ApplyDamage(Damage, collision.gameObject);
			}
		}
		
	}

	void Start () {
	
	}
}
