/*
 * Tracks health for a destructible object and removes it when health runs out. Hurt subtracts
 * damage and calls Die at zero or below. Die spawns a wreck from the pool that Start looked up,
 * fires onDestroy, and then returns the object to its pool or destroys it. Awake, Start and
 * OnDestroy each hand their step to a protected helper, and OnDestroy takes the transform off its
 * team.
 */
using UnityEngine;

public class Destructable : BaseBehaviour {

    public float maxHealth;
    public float health;
    public ResourcePoolObj destructedPrefab;
    public GameObject destructedPrefabNonPool;
    public GameSound hitSound;

    public BaseUtil.BaseDelegate onDestroy;

    protected ResourcePool destructedPool;

    void Awake()
    {
        DestructableAwake();   
    }


    protected void DestructableAwake()
    {
        BaseAwake();
        // Health above maxHealth raises the cap, so max 50 with health 80 becomes max 80. Health
        // of zero or less starts full, so health 0 with max 100 becomes 100.
        if (maxHealth < health) maxHealth = health;
        if (health <= 0 && maxHealth > health) health = maxHealth;
    }

    protected void DestructableDestroyed()
    {
        TeamManager.RemoveFromTeam(myTransform);
    }

    protected void DestructableStart()
    {
        destructedPool = ResourcePool.FindPoolByPrefab(destructedPrefab);
    }

    public void Die()
    {
        health = 0;
        if (destructedPool != null)
        {
            var dp = destructedPool.GetObjectFromPool(myTransform.position, myTransform.rotation);
            if (rigidbody != null && dp.rigidbody != null)
            {
                // The wreck keeps the body's velocity. Integer Random.Range gives 100 to 1999,
                // which scales Euler angles of up to 360 per axis into a random spin.
                dp.rigidbody.velocity = rigidbody.velocity;
                dp.rigidbody.AddTorque(Random.rotation.eulerAngles * Random.Range(100, 2000));
            }


        }
        if (onDestroy != null) onDestroy();
        ResourcePoolObj po = GetComponent<ResourcePoolObj>();
        if (po != null)
        {
            po.Remove();
        }
        else
        {
            Destroy(gameObject);
        }
    }

    public void Hurt(float damage)
    {
        // Zero or negative damage is ignored, so Hurt never heals. A body already down takes no
        // more, so a second hit in the same frame does not make it die twice.
        if (damage > 0 && health > 0)
        {
            health -= damage;
            if (hitSound != null)
            {
                hitSound.Play(myTransform.position).Attach(myTransform);
            }
            if (health <= 0)
            {
                Die();
            }
        }

    }



    void OnDestroy()
    {
        DestructableDestroyed();
    }

    void Start()
    {
        DestructableStart();
    }
        
	 
}
