/*
 * Moves a homing projectile. Each update it turns toward a point leadingDistance ahead of the
 * locked target, along that target's forward axis, turning at most rotateSpeed degrees per second.
 * It then eases the velocity toward projectileSpeed along the new forward, and PM_Simple applies
 * that velocity. With no target, the projectile keeps its last velocity.
 */
using UnityEngine;

public class PM_SelfGuide : PM_Simple 
{
	public Transform lockedTarget;
	public float rotateSpeed;
	public float velocityAdjust;
	public float leadCheckTime;
	public float leadingDistance;
	protected float leadCheckTimer = 0;
	
	public override void InitMotion(Transform lockedTarget, Vector3 baseVelocity, Projectile baseProjectile)
	{
		base.InitMotion(lockedTarget, baseVelocity, baseProjectile);
		
		this.lockedTarget = lockedTarget;
	}
	
	protected override void MotionUpdate()
	{
		if(lockedTarget != null)
		{
			Vector3 leadingTransform = lockedTarget.position + lockedTarget.forward * leadingDistance;
			baseProjectile.myTransform.rotation = Quaternion.RotateTowards(Quaternion.LookRotation(baseProjectile.myTransform.forward), Quaternion.LookRotation(leadingTransform - baseProjectile.myTransform.position), rotateSpeed * Time.fixedDeltaTime);
			
			Vector3 useTargetVelocity = baseProjectile.myTransform.forward * projectileSpeed;
			
			// The lerp factor is velocityAdjust times the step, so 2 × 0.02 closes 4% of the gap
			// each update.
			projectileVelocity = Vector3.Lerp(projectileVelocity, useTargetVelocity, velocityAdjust * Time.fixedDeltaTime);
		}
		
		base.MotionUpdate();
	}
}
