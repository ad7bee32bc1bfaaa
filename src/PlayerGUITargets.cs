/*
 * Draws HUD markers for every active team object within radar range of the player's flight. It
 * also picks the nearest enemy within locking range as the lock and shows a lead marker for it.
 * For each target, RenderGUI first sets targetDot and screenPos, which RenderTargetRecticle and
 * RenderDirectionToTarget then read. Targets that are off screen or behind the player get an edge
 * pointer instead of a reticle. Update eases leadingOffset toward the LeadTarget prediction, and
 * RenderLeadingTarget draws the marker at the target's position plus that offset.
 */
using System;
using UnityEngine;
using Object = UnityEngine.Object;


public class PlayerGUITargets:PlayerGUI {

	/// <summary>
	/// Base radar range in world units, scaled by each team's radarDistMult.
	/// </summary>
	public float targetDistance;
	public float lockingDistance;

	public Texture2D recticleTexture;
	public float recticleSize;
	public Texture2D pointerTexture;
	public float pointerSize;

	public Texture2D lockTexture;
	public float lockSize;

	public Texture2D leadTargetTexture;
	public float leadTargetSize;
	/// <summary>
	/// Rate per second at which leadingOffset eases toward the newest prediction.
	/// </summary>
	public float leadingOffsetLerp;
	public float angleLead;
	public float leadMult;

	protected Transform lockedOn;
	protected LeadTarget leadTarget;
	/// <summary>
	/// Screen position of the target being drawn, in GUI coordinates with y measured down from the
	/// top.
	/// </summary>
	protected Vector3 screenPos;
	protected Vector3 leadingOffset;
	/// <summary>
	/// Cosine of the angle between the player's forward and the direction to the current target; a
	/// positive value means the target is in front.
	/// </summary>
	protected float targetDot;

	public override void InitGUI(PlayerGUIManager manager) {
		base.InitGUI (manager);
		leadTarget = new LeadTarget();
	}

	protected void RenderDirectionToTarget(Transform target) {
		// Marker sizes are fractions of screen height, so they scale with resolution.
		float markerSize = pointerSize * Screen.height;
		float halfMarker = markerSize / 2f;
		float edgeDist = halfMarker;
		float scalework;
		Vector2 screenCenter = new Vector2 (Screen.width / 2, Screen.height / 2);
		Vector2 screenPoint = new Vector2 (screenPos.x, screenPos.y);

		// Behind the player the projected point lands on the opposite side, so it is reflected
		// through the screen center.
		if (targetDot < 0f) {
			screenPoint.x = Screen.width - screenPoint.x;
			screenPoint.y = Screen.height - screenPoint.y;
		}

		// The point is pushed along the line from the center onto the top or bottom border, inset
		// by edgeDist, keeping its direction. Example: on a 1000-high screen with edgeDist 25 and
		// y at -475, scalework is (500+475)/475, about 2.05, and x is pulled toward the center by
		// that factor.
		if (screenPoint.y < screenCenter.y) {
			scalework = (screenCenter.y - screenPoint.y) / (screenCenter.y - edgeDist);
			screenPoint.y = edgeDist;
			screenPoint.x = screenCenter.x + (screenPoint.x - screenCenter.x) / scalework;
		} else if (screenPoint.y > screenCenter.y) {
			scalework = (screenPoint.y - screenCenter.y) / (screenCenter.y - edgeDist);
			screenPoint.y = Screen.height - edgeDist;
			screenPoint.x = screenCenter.x + (screenPoint.x - screenCenter.x) / scalework;
		}
		// If the point still lies past a side border, the same projection is made against that
		// side, so the pointer ends up on the inset screen border.
		if (screenPoint.x < edgeDist) {
			scalework = (screenCenter.x - screenPoint.x) / (screenCenter.x - edgeDist);
			screenPoint.x = edgeDist;
			screenPoint.y = screenCenter.y + (screenPoint.y - screenCenter.y) / scalework;
		} else if (screenPoint.x > Screen.width - edgeDist) {
			scalework = (screenPoint.x - screenCenter.x) / (screenCenter.x - edgeDist);
			screenPoint.x = Screen.width - edgeDist;
			screenPoint.y = screenCenter.y + (screenPoint.y - screenCenter.y) / scalework;
		}
		// Gives the angle of the center-to-point line in degrees; Atan only covers -90 to 90, so
		// the ±90 offset picks the half of the screen.
		float myAngle = Mathf.Atan((screenPoint.y - screenCenter.y) / (screenPoint.x - screenCenter.x)) * 180 / Mathf.PI;
		myAngle += (screenPoint.x - screenCenter.x <= 0) ? -90 : 90;
		// The GUI matrix is rotated only for this draw and turned back straight after, so later
		// GUI calls are not affected.
		GUIUtility.RotateAroundPivot(myAngle, screenPoint);
		GUI.DrawTexture (new Rect (screenPoint.x - halfMarker, screenPoint.y - halfMarker, markerSize, markerSize), pointerTexture);
		GUIUtility.RotateAroundPivot(-myAngle, screenPoint);
	}

	public override void RenderGUI() {
		// Nothing is drawn until a player flight is assigned.
		if (guiManager.playerFlight != null) {
			// Squared distance of the nearest lock taken in this pass; MaxValue means none has
			// been taken yet, which the lock condition below reads.
			float smallestDistance = float.MaxValue;
			foreach (TeamManager.Team team in TeamManager.teamManager.teams) {
				bool isEnemy = guiManager.playerFlight.team.IsEnemy(team);
				foreach (Transform target in team.teamObjects) {
					if (target != guiManager.playerFlight.myTransform) {
						if (target != null && target.gameObject.activeInHierarchy) {
							// Compared squared to avoid a square root; targetDistance 1000 with
							// radarDistMult 0.5 admits targets within 500 units.
							float radarDistance = targetDistance * team.radarDistMult;
							if ((guiManager.playerFlight.myTransform.position - target.position).sqrMagnitude <= radarDistance * radarDistance) {
								// Markers for this target are tinted in its team's color.
								GUI.color = team.teamColor;
								Vector3 forwardTest = (target.position - guiManager.playerFlight.myTransform.position);
								targetDot = Vector3.Dot(guiManager.playerFlight.myTransform.forward, forwardTest.normalized);
								screenPos = guiManager.playerView.GetActiveCamera().WorldToScreenPoint(target.position);
								// WorldToScreenPoint measures y from the bottom and GUI measures
								// it from the top, hence the flip.
								screenPos.y = Screen.height - screenPos.y;
								if (RenderTargetRecticle(target)) {
									// The lead marker is only drawn for the locked target, and
									// only while its reticle is on screen.
									if (target == lockedOn) {
										RenderLeadingTarget(target);
									}
									// A lock is only picked up while none is held, and only from
									// an on-screen enemy inside lockingDistance; a lock taken in this
									// pass gives way to a nearer one. The weapon system gets the same
									// target.
									if (isEnemy && (lockedOn == null || smallestDistance < float.MaxValue) && (guiManager.playerFlight.myTransform.position - target.position).sqrMagnitude <= lockingDistance * lockingDistance) {
										float distToTest = (guiManager.playerFlight.myTransform.position - target.position).sqrMagnitude;
										if (distToTest < smallestDistance) { 
											smallestDistance = distToTest;
											lockedOn = target;
											guiManager.playerFlight.weaponSystem.lockedTarget = lockedOn;
											leadTarget.SetLastPosRot(lockedOn);
										}
									} else if (!isEnemy && lockedOn == target) {
										lockedOn = null;
									}
								} else {
									// An off-screen or behind target gets an edge pointer instead
									// of a reticle, and any lock on it is dropped.
									RenderDirectionToTarget(target);
									if (lockedOn == target) {
										lockedOn = null;
									}
								}
							} else {
								// A target that leaves radar range drops the lock.
								if (lockedOn == target) {
									lockedOn = null;
								}
							}	
						} else {
							// A destroyed or inactive target also drops the lock.
							if (lockedOn == target) {
								lockedOn = null;
							}
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// Projects the locked target's position plus the smoothed leadingOffset and draws
	/// leadTargetTexture centered there.
	/// </summary>
	protected void RenderLeadingTarget(Transform target) {
		Vector3 leadScreenPos = target.position + leadingOffset;
		Vector2 leadingScreenPos = guiManager.playerView.GetActiveCamera().WorldToScreenPoint(leadScreenPos);
		leadingScreenPos.y = Screen.height - leadingScreenPos.y;
		float renderSize = leadTargetSize * Screen.height;
		float halfRender = renderSize / 2f;
		Rect renderImageRect = new Rect(leadingScreenPos.x - halfRender, leadingScreenPos.y - halfRender, renderSize, renderSize);
		GUI.DrawTexture(renderImageRect, leadTargetTexture);
	}

	/// <summary>
	/// Draws a reticle only for a target in front and inside the screen rectangle, and adds the
	/// lock texture if it is the locked one; the return value tells RenderGUI whether anything was
	/// drawn.
	/// </summary>
	protected bool RenderTargetRecticle(Transform target) {
		if (targetDot > 0 && screenPos.x >= 0 && screenPos.y >= 0 && screenPos.x < Screen.width && screenPos.y < Screen.height) {
			float recticleSizeToRender = recticleSize * Screen.height;
			float halfRecticle = recticleSizeToRender / 2f;
			Rect recticleRect = new Rect(screenPos.x - halfRecticle, screenPos.y - halfRecticle, recticleSizeToRender, recticleSizeToRender);
			GUI.DrawTexture(recticleRect, recticleTexture);
			if (lockedOn == target) {
				recticleSizeToRender = lockSize * Screen.height;
				halfRecticle = recticleSizeToRender / 2f;
				recticleRect = new Rect(screenPos.x - halfRecticle, screenPos.y - halfRecticle, recticleSizeToRender, recticleSizeToRender);
				GUI.DrawTexture(recticleRect, lockTexture);
			}
			return true;
		} else {
			return false;
		}
	}

	/// <summary>
	/// Muzzle speed is the player's velocity plus forward times projectile speed. The Lerp eases
	/// the offset in gradually: with leadingOffsetLerp 5 at 60 fps, about 8% of the gap closes each
	/// frame.
	/// </summary>
	void Update() {

		if (lockedOn != null && guiManager.playerFlight != null) {
			Vector3 shootVelocity = (guiManager.playerFlight.rigidbody.velocity + guiManager.playerFlight.myTransform.forward * guiManager.playerFlight.weaponSystem.ProjectileSpeed());
			float speedReal = shootVelocity.magnitude;
			Vector3 leadingPosition = leadTarget.LeadTargetOffset(guiManager.playerFlight.myTransform, lockedOn, speedReal, angleLead, leadMult, Time.deltaTime, 0f);
			leadingOffset = Vector3.Lerp(leadingOffset, leadingPosition, leadingOffsetLerp * Time.deltaTime);
		}
	}
}
