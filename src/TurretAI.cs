/*
 * Aims a turret at the nearest enemy in range and fires its weapon once the aim is close enough.
 * Each physics step either searches the enemy teams' member lists or, with a target held, turns
 * toward a led position and fires. Leaving range drops the target, so the next step searches
 * again.
 */
using UnityEngine;

public class TurretAI : BaseBehaviour {
	
	public float targetRange;
	public float rotateSpeed;
	public Transform rotateThis;
	public float firingAngle;
	public float maxOffset;
	public Weapon wep;
	public float offsetLerp;
	public float offsetResetTime;
	[HideInInspector]
	public float offsetResetTimer = 0f;
	public float angleLead;
	public float leadTargetMult;
	[HideInInspector]
	public Vector3 desiredLeadingOffset;
	[HideInInspector]
	public Vector3 leadingOffset;
	public LeadTarget leadingTarget;
	
	protected TeamManager.Team AIteam;
	protected Transform target;
	
	void Start () {
		AIteam = TeamManager.GetMyTeam(gameObject.tag);
		leadingTarget = new LeadTarget();
	}
	
	void FixedUpdate () {
		if (target == null) {
			LocateEnemy();
		}
		else {
			FireAtEnemy();
		}
	}
	
	protected void FireAtEnemy () {
		Vector3 distVec = target.position - myTransform.position;
		// Squared comparison skips the square root; range 50 compares against 2500.
		if (distVec.sqrMagnitude > (targetRange*targetRange)) target = null;
		else {
			Vector3 targetPos = target.position;
			
			// The lead offset is recomputed only every offsetResetTime seconds. In between,
			// leadingOffset eases toward it so the aim doesn't jump.
			offsetResetTimer -= Time.fixedDeltaTime;
			if (offsetResetTimer <= 0f) {
				offsetResetTimer += offsetResetTime;
				Vector3 fwdVel = rotateThis.forward * wep.ProjectileSpeed();
				float fwdVelMag = fwdVel.magnitude;
				desiredLeadingOffset = leadingTarget.LeadTargetOffset(rotateThis, target, fwdVelMag, angleLead, leadTargetMult, offsetResetTime, maxOffset);
			}
			leadingOffset = Vector3.Lerp(leadingOffset, desiredLeadingOffset, offsetLerp * Time.fixedDeltaTime);
			targetPos += leadingOffset;
			
			Quaternion rot = Quaternion.LookRotation(targetPos - rotateThis.position);
			rotateThis.rotation = Quaternion.RotateTowards(rotateThis.rotation, rot, rotateSpeed * Time.fixedDeltaTime);
			// Fires only within firingAngle degrees of the wanted rotation; Weapon itself still
			// gates refire and ammo.
			if (Quaternion.Angle(rotateThis.rotation, rot) < firingAngle) {
				wep.Fire(target);
			}
		}
	}
	
	protected void LocateEnemy () {
		float closestEnemyDist = float.MaxValue;
		foreach (TeamManager.Team team in AIteam.enemyTeams) {
			foreach (Transform enemy in team.teamObjects) {
				Vector3 distVec = enemy.position - myTransform.position;
				float sqrDist = distVec.sqrMagnitude;
				// closestEnemyDist holds a squared distance, so only the strictly nearest enemy
				// inside range is kept.
				if (sqrDist < closestEnemyDist && sqrDist < (targetRange*targetRange)) {
					closestEnemyDist = sqrDist;
					target = enemy;
				}
			}
		}
		if (target != null) leadingTarget.SetLastPosRot(target);
	}
}
