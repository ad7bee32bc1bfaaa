/*
 * Gives a projectile straight-line motion: its velocity is set once at launch to the base velocity
 * plus projectileSpeed along its forward axis, then added to its position scaled by the fixed
 * timestep.
 */
using UnityEngine;

public class PM_Simple : ProjectileMotion 
{
	public float projectileSpeed;
	protected Vector3 projectileVelocity;
	
	public override void InitMotion(Transform lockedTarget, Vector3 baseVelocity, Projectile baseProjectile)
	{
		base.InitMotion(lockedTarget, baseVelocity, baseProjectile);
		
		projectileVelocity = baseVelocity + baseProjectile.myTransform.forward * projectileSpeed;
	}
	
	protected override void MotionUpdate()
	{
		if(baseProjectile != null)
		{
			baseProjectile.myTransform.position += projectileVelocity * Time.fixedDeltaTime;
		}
	}
	
	public override float ProjectileSpeed()
	{
		return projectileSpeed;
	}
}
