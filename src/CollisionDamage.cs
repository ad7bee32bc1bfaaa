using UnityEngine;

/// <summary>
/// Hurts the attached Destructable when colliding with an object carrying one of the hit tags
/// Damage: damage to destructable on collision
/// Tags: which objects' tags count as a hit, can have more than 1
/// SoundOnCollision: sound effect on collision
/// </summary>

[RequireComponent(typeof(Destructable))]
public class CollisionDamage :BaseBehaviour {

	public float damageByCollision;
	public string[] hitTags; //tags on which objects can hit

	public GameSound soundOnCollision;

    protected Destructable destructable;

    void Awake()
    {
        BaseAwake();
        destructable = gameObject.GetComponent<Destructable>();
    }

	public void Collides(){
		if(soundOnCollision != null){
			// The sound is attached so it moves with this object.
			soundOnCollision.Play(myTransform.position).Attach(myTransform);
		}
        destructable.Hurt(damageByCollision);
	}

	void OnCollisionEnter(Collision collision){//check which tag an object has
		// Damage is applied once per matching entry, so a tag listed twice in hitTags hurts twice
		// for a single collision.
		for(int i = 0; i < hitTags.Length; i ++){
			if(hitTags[i] == collision.gameObject.tag){
				Collides();
			}
		}
	}
}
