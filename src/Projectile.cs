/*
 * Pooled projectile that moves through its ProjectileMotion and damages the first Destructable it
 * strikes outside its own team. On a hit, or at end of life when detonateEndLife is set, it spawns
 * a hit effect from hitEffectPool. With afterHitLinger above zero it stays active that long, with
 * the listed behaviours and renderers off, before going back to the pool; ResetAll turns those
 * back on when the projectile is reused. InitializeProjectile must run after each hand-out, since
 * collisions are ignored while team is null.
 */
using System;
using UnityEngine;
using Object = UnityEngine.Object;

public class Projectile : ResourcePoolObj {

	public float damage;
	public bool detonateEndLife;
	public ResourcePoolObj hitEffectPrefab;
	[HideInInspector]
	public ResourcePool hitEffectPool;
	public Behaviour[] disableOnHit;
	public Renderer[] noRenderOnHit;
	public float afterHitLinger;

	protected float afterHitLingerLeft;
	protected bool hit;

	protected ProjectileMotion motion;
	protected TeamManager.Team team;

	protected override void BaseFixedUpdate() {
		base.BaseFixedUpdate ();
		// The linger countdown only runs after a hit.
		if (hit && afterHitLingerLeft > 0f) {
			afterHitLingerLeft -= Time.deltaTime;
			if (afterHitLingerLeft <= 0f) {
				Remove();
			}
		}
	}

	public virtual void InitializeProjectile(Transform lockedTarget, Vector3 baseVelocity, TeamManager.Team team) {
		if (motion == null)	motion = gameObject.GetComponent<ProjectileMotion>();
		motion.InitMotion(lockedTarget, baseVelocity, this);
		motion.enabled = true;
		this.team = team;
	}

	protected override void LifeTimeRemove ()
	{
		// Once hit, end of life does nothing, because removal is left to the linger countdown or
		// to the no-linger path.
		if (!hit) {
			if (!detonateEndLife)	Remove ();
			else 					ProjectileExplode();
		}
	}

	void OnCollisionEnter(Collision collision) {

		// Objects tagged with the team's tag or with this projectile's own tag are ignored.
		if (!hit && team != null && collision.gameObject.tag != team.tagName && collision.gameObject.tag != gameObject.tag) {
			ProjectileHit(collision);	
		}
	}

	protected void ProjectileExplode() {
		if (hitEffectPool != null) {
			hitEffectPool.GetObjectFromPool(myTransform.position, myTransform.rotation);
		}
		hit = true;
		// With no linger the projectile returns to the pool at once.
		if (afterHitLinger == 0f) {
			Remove();
		} else {
			afterHitLingerLeft = afterHitLinger;
			if (motion != null) {
				motion.enabled = false;
			}
			foreach (Behaviour behav in disableOnHit) {
				behav.enabled = false;
			}
			foreach (Renderer render in noRenderOnHit) {
				render.enabled = false;
			}
		}
	}

	protected virtual void ProjectileHit(Collision collision) {
		Destructable myDest = collision.gameObject.GetComponent<Destructable>();
		if (myDest != null) {
			myDest.Hurt(damage);
		}
		ProjectileExplode();
	}

	public float ProjectileSpeed() {
		if (motion == null)	motion = gameObject.GetComponent<ProjectileMotion>();
		return motion.ProjectileSpeed();
	}

	public override void ResetAll ()
	{
		if (afterHitLinger > 0f) {
			foreach (Behaviour behav in disableOnHit) {
				behav.enabled = true;
			}
			foreach (Renderer render in noRenderOnHit) {
				render.enabled = true;
			}
			afterHitLingerLeft = 0f;
		}
		hit = false;
		base.ResetAll ();
	}
}
