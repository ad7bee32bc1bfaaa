/*
 * Flies a projectile along its own rotation each physics step, raising Speed toward SpeedMax, and
 * destroys it after Lifetime seconds.
 */
using UnityEngine;

public class MoverBullet : WeaponBase
{
	public int Lifetime;
	public float Speed = 80;
	public float SpeedMax = 80;
	public float SpeedMult = 1;
	public Vector3 velocity;
	public Vector3 useVelocity;
	
	private void FixedUpdate()
	{
				
		// Nothing moves unless a Rigidbody is attached.
		if(rigidbody != null)
		{	
			if(!RigidbodyProjectile)
			{
				rigidbody.velocity = transform.forward * Speed;
			}
			
			if(Speed < SpeedMax)
			{
				// Speed can pass SpeedMax by up to one step's increment.
				Speed += SpeedMult * Time.fixedDeltaTime; 
			}
			
			useVelocity = velocity;
			useVelocity.z += Speed;
			
			myTransform.position += myTransform.rotation * useVelocity * Time.fixedDeltaTime;
			
		}	
	}
	private void Start()
	{
		Destroy(gameObject, Lifetime);
		
		velocity = Vector3.zero;
		useVelocity = velocity;
	}
}
