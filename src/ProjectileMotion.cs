/*
 * Base projectile motion: each physics step, FixedUpdate calls the overridable MotionUpdate, which
 * does nothing here; InitMotion only stores the projectile.
 */
using UnityEngine;

public class ProjectileMotion : MonoBehaviour
{
    
	protected Projectile baseProjectile;
	
	void FixedUpdate()
	{ 
		MotionUpdate();
	}

	public virtual void InitMotion (Transform lockedTarget,Vector3 baseVelocity,Projectile baseProjectile)
	{
		this.baseProjectile = baseProjectile;
	}

	protected virtual void MotionUpdate()
	{

	}

	/// <summary>
	/// Reports zero unless a subclass overrides it.
	/// </summary>
	public virtual float ProjectileSpeed()
	{
		return 0;
	}
}
