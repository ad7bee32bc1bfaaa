/*
 * Drives an AI fighter through its FlightSystem by running a three-state machine (patrol, moving,
 * engaging) on every physics step, mostly by setting the flight's position target. Patrol follows
 * a route's waypoints while scanning for enemies; a lock promotes the fighter to Moving, which
 * closes in until inside engageStartRange and then switches to Engaging. While engaging, the
 * fighter leads its shots, fires, breaks away on a return timer and, if it is a leader or flies
 * alone, falls back to patrol when no target remains. Squad members other than index 0 fly a
 * formation slot off the leader and take the state and target it shares. Every fighter registers
 * in a static list so that each one can push nearby fighters apart, and the difficulty properties
 * blend easy and hard tuning values.
 */
using UnityEngine;
using System.Collections.Generic;

[RequireComponent(typeof(FlightSystem))]
public class CustomAIController : MonoBehaviour {
	[HideInInspector]
	public FlightSystem flight;
    /// <summary>
    /// Selects which handler AIUpdate runs; LockingOnTarget and ReturnToPatrol also copy it onto
    /// squad members.
    /// </summary>
    public FlightAIState currentState;

    public AIDifficulty difficulty;

    public AIEngagement engagement;
    public AIMotion motion;
    public AIFiring firing;
    public AITargetting targetting;

    public string squadName;
    [HideInInspector]
    public AISquadron squadron;
    [HideInInspector]
    public int squadIndex; //index inside squad
    [HideInInspector]
    public int squadIdentifier;

	/// <summary>
	/// Push-away runs before the state handler whatever the state; a state with no case here gets
	/// only the push.
	/// </summary>
	protected void AIUpdate(){
        PushAwayOtherAI();
		switch(currentState){
		    case FlightAIState.Patrol:
			    PatrolUpdate();
			    break;
		    case FlightAIState.Moving:
			    MovingUpdate();
			    break;
		    case FlightAIState.Engaging:
			    EngageUpdate();
			    break;
		}
	}

	// Use this for initialization
	void Awake () {
		// The first fighter to wake creates the shared static list.
		if(AIFighters == null){
			AIFighters = new List<CustomAIController>();
		}
		AIFighters.Add(this);
        
		flight = GetComponent<FlightSystem>();
		// Turns on the FlightSystem's autopilot, whose targets this controller sets each step.
		flight.AutoPilot = true;
        // Each fighter gets its own LeadTarget, replacing any serialized one.
        firing.leadingTarget = new LeadTarget();
	}
	
    //drops the locked target once it strays too far from the patrol route
	protected void CombatRangeUpdate(){
        if(targetting.lockedTarget != null)
		{
            // The distance test runs only when this countdown expires, and the countdown then
            // reloads from combatRangeInterval; for example, an interval of 0.5 runs it about
            // twice a second.
            targetting.combatRangeRunningInterval -= Time.deltaTime ;

		    if(targetting.combatRangeRunningInterval <= 0.0f)
		    {
			    targetting.combatRangeRunningInterval =  targetting.combatRangeInterval;
			    // Measures the target's distance to its own nearest route waypoint, not to this
			    // fighter; with combatRange 1000, a target 1200 away from every waypoint is
			    // dropped.
			    if((targetting.lockedTarget.position - motion.route.waypoints[motion.route.FindNearestWaypoint(targetting.lockedTarget.position)].position).sqrMagnitude >= targetting.combatRange*targetting.combatRange){
				    targetting.lockedTarget = null;
			    }
		    }
        }
	}

	/// <summary>
	/// Requires a non-null lockedTarget; EngageUpdate checks for one before calling this directly
	/// or through EvasiveUpdate.
	/// </summary>
	protected void EngageTargetUpdate(){
		Vector3 targetPosition = targetting.lockedTarget.position;

		if(engagement.returnTimer > 0.0f){//fly away from the target while the return timer runs
			Vector3 dif = flight.myTransform.position - targetting.lockedTarget.position;
            // Aims at a point 150 units further out along the line from the target through this
            // fighter, so the fighter keeps flying away.
            targetPosition = flight.myTransform.position + dif.normalized * 150.0f;
			flight.PositionTarget = targetPosition;

			engagement.returnTimer -= Time.deltaTime;
		}else{
			Vector3 dif = targetting.lockedTarget.position - flight.myTransform.position;
			float targetDistSqr = dif.sqrMagnitude;

			// Lead is computed only for projectiles slower than instantHitSpeed and while the
			// target is ahead (targetFrontDot comes from EngageUpdate's periodic check); otherwise
			// the desired offset is cleared.
			if(flight.weaponSystem.ProjectileSpeed() < firing.instantHitSpeed && engagement.targetFrontDot > 0.0f){
                firing.offsetResetTimer -= Time.deltaTime;
				if(firing.offsetResetTimer <= 0.0f)
                {
					// Adding the period instead of assigning it keeps recalculations evenly spaced
					// even when the timer has gone below zero.
					firing.offsetResetTimer += firing.offsetResetTime;
					// Combines the fighter's own velocity with muzzle speed along its nose; the
					// magnitude is passed to LeadTargetOffset as the relative speed.
					Vector3 targetVelocity = (flight.rigidbody.velocity + (flight.myTransform.forward * flight.weaponSystem.ProjectileSpeed()));

					float relVel = targetVelocity.magnitude;
                    // Aim error runs from aimOffset_easy to aimOffset_hard by the accuracy factor;
                    // for example, 20 and 5 at 0.5 give 12.5.
                    float totalOffset = MultiplyDifficulty(firing.aimOffset_easy, firing.aimOffset_hard, difficulty_accuracy);
                    firing.desiredLeadingOffset = firing.leadingTarget.LeadTargetOffset(
						flight.myTransform, targetting.lockedTarget, relVel, firing.angleLead, firing.leadTargetMult, firing.offsetResetTime, totalOffset
					);
				}
			}else{
                firing.desiredLeadingOffset = Vector3.zero;
			}

            // Eases the applied offset toward the desired one, so a new lead swings the aim over
            // several steps instead of jumping.
            firing.leadingOffset = Vector3.Lerp(firing.leadingOffset, firing.desiredLeadingOffset, firing.offsetLerp * Time.fixedDeltaTime);

			Vector3 newTarget = targetPosition + firing.leadingOffset;
			flight.PositionTarget = newTarget;

			// Fires only inside firingRange and when the angle between the nose and the led aim
			// point is within firingAngle degrees.
			if(targetDistSqr < firing.firingRange*firing.firingRange && Quaternion.Angle(Quaternion.LookRotation(flight.myTransform.forward), Quaternion.LookRotation(newTarget-flight.myTransform.position)) <= firing.firingAngle){
				flight.weaponSystem.FireWeapon(flight.rigidbody.velocity);
            }

            // Getting closer than returnRange arms the return timer, so the following steps break
            // away; for example, a range of 200 and a target 150 away (22500 < 40000) trigger it.
            float returnRange = MultiplyDifficulty(engagement.returnRange_easy, engagement.returnRange_hard, difficulty_aggression);
            if (targetDistSqr < returnRange * returnRange)
            {
                engagement.returnTimer = MultiplyDifficulty(engagement.returnTime_easy, engagement.returnTime_hard, difficulty_aggression);
            }
		}
	}

	protected void EngageUpdate(){
		//target confirmation
		if(targetting.lockedTarget != null){
			// This first pass can drop a target that has left the route's combat range before the
			// fighter steers toward it.
			CombatRangeUpdate();
		}

		if(targetting.lockedTarget != null){
            //in-front-check (timer)
            engagement.dotCheckTimer -= Time.deltaTime;
			// Both facing dots are refreshed only every dotCheckTime seconds and are cached on
			// engagement for the branch below and for EngageTargetUpdate.
			if(engagement.dotCheckTimer <= 0.0f){
                engagement.dotCheckTimer = engagement.dotCheckTime;

				Vector3 dif = targetting.lockedTarget.position - flight.myTransform.position;
                // Positive when the target lies ahead of this fighter's nose.
                engagement.targetFrontDot = Vector3.Dot(flight.myTransform.forward, dif.normalized);

				dif = flight.myTransform.position - targetting.lockedTarget.position;
                // Positive when this fighter lies ahead of the target's nose.
                engagement.AIFrontDot = Vector3.Dot(targetting.lockedTarget.forward, dif.normalized);
			}

            //target is behind us and facing us
            if (engagement.targetFrontDot < 0.0f && engagement.AIFrontDot > 0.5f)
            {
				EvasiveUpdate();
			}else{
				EngageTargetUpdate();
			}

			// Because this is the second call while engaged, the combat-range countdown runs down
			// twice as fast here as it does in MovingUpdate.
			CombatRangeUpdate();

			//target check
			if(targetting.lockedTarget == null){
				// A dropped target is replaced on the same step by LocateEngagementTarget's pick,
				// which may be null.
				targetting.lockedTarget = LocateEngagementTarget();

				if(targetting.lockedTarget != null){
	                // Resets the lead tracker's stored position and rotation to the new target.
	                firing.leadingTarget.SetLastPosRot(targetting.lockedTarget);
				}
			}
		}else{
			targetting.lockedTarget = LocateEngagementTarget();

			if(targetting.lockedTarget != null){
                firing.leadingTarget.SetLastPosRot(targetting.lockedTarget);
			}

			//target loss check
			if(squadron == null || squadIndex == 0){
				if(targetting.lockedTarget == null){
					ReturnToPatrol();
				}
			}
		}
	}

	protected void EvasiveUpdate(){
		//just call the target update for now
		EngageTargetUpdate();
	}

	/// <summary>
	/// Drives the AI on the physics step; inside FixedUpdate, Unity reports Time.deltaTime as the
	/// fixed step, so the timers tick at that rate.
	/// </summary>
	void FixedUpdate () {
		AIUpdate();
	}

	protected void FollowSquadLeader(){
		// Requires a squadron whose leader sits at index 0; callers reach this method only for a
		// nonzero squadIndex.
		Transform squadLeader = squadron.squadMembers[0].flight.myTransform;//first

		// Followers mirror the leader's route and waypoint, so their route-distance checks use the
		// same route.
		motion.currentWaypoint = squadron.squadMembers[0].motion.currentWaypoint;
		motion.route = squadron.squadMembers[0].motion.route;
		
		// Slots alternate sides by index: index 1 is left and index 2 right in pair 1, index 3 is
		// left in pair 2; for example, index 3 gives x = -80 and z = -70.
		bool odd = (squadIndex-1)%2 == 0;
		int pairClumped = (squadIndex-1)/2 + 1;

		Vector3 relPos = Vector3.zero;

		relPos.x = (odd ? -40 : 40) * pairClumped;
		relPos.z = -35 * pairClumped;

		// Roll is stripped from the leader's rotation, so the slot offset stays level when the
		// leader banks.
		Quaternion destination = squadLeader.rotation;
		Vector3 eulers = destination.eulerAngles;
		eulers.z = 0.0f;
		destination.eulerAngles = eulers;

		flight.FollowTarget = true;
		flight.PositionTarget = squadLeader.position + destination * relPos;
		flight.speedMult = 1.25f;//speed up

		Vector3 dif = (flight.myTransform.position - flight.PositionTarget);
		float dist = dif.sqrMagnitude;
		if(dist < motion.formationLockDistance*motion.formationLockDistance){//when close to the formation slot, lock into it
			float efficiency = 1.0f;
			// Within 15% of the lock distance the efficiency stays 1; beyond that it falls from
			// 0.2125 to 0 at the edge; for example, a lock distance of 100 and 50 away give
			// (1-0.5)*0.25 = 0.125.
			if(dist >= (motion.formationLockDistance*0.15f)*(motion.formationLockDistance*0.15f)){
				dif = (flight.myTransform.position - flight.PositionTarget);
				float relDist = dif.magnitude;
				
				efficiency = (1.0f - (relDist/motion.formationLockDistance))*0.25f;
			}

			flight.LockInTo(flight.PositionTarget, squadLeader.rotation, 
				motion.formationPosLerp*efficiency, motion.formationRotLerp*efficiency);
		}else{
			// Outside lock range the follower still scans for enemies on the lock timer.
			SearchForTarget(true);
		}
	}


	/// <summary>
	/// Picks the nearest enemy within engageRange that is also within combatRange of its nearest
	/// route waypoint; if there is none and a squadron exists, it picks the nearest squad-locked
	/// target that passes the same route test.
	/// </summary>
	protected Transform LocateEngagementTarget(){
		float closestDistSqr = float.MaxValue;//compare squared distances to avoid the root calculation
		Transform closestObj = null;

        foreach (TeamManager.Team enemyTeam in flight.team.enemyTeams)
        {
            foreach (Transform enemy in enemyTeam.teamObjects)
            {
                Vector3 dif = enemy.position - flight.myTransform.position;//nearest enemy
                float sqrDist = dif.sqrMagnitude;

                // The cheap distance test runs first, and the waypoint lookup runs only for
                // candidates that would beat the current best.
                if (sqrDist < closestDistSqr && sqrDist < engagement.engageRange * engagement.engageRange)
                {
                    Vector3 dif2 = enemy.position - motion.route.waypoints[motion.route.FindNearestWaypoint(enemy.position)].position;
                    float sqrDist2 = dif2.sqrMagnitude;
                    if (sqrDist2 < targetting.combatRange*targetting.combatRange)
                    {//within combat range of the route
                        closestDistSqr = sqrDist;
                        closestObj = enemy;
                    }
			    }
		    }
	    }
		
		if(closestObj == null){
			if(squadron == null){
				return null;
			}

			closestDistSqr = float.MaxValue;

            for (int i = 0; i < squadron.squadMembers.Count; ++i)
            {
                if (squadron.squadMembers[i].targetting.lockedTarget != null)
                {
                    Vector3 dif = flight.myTransform.position - squadron.squadMembers[i].targetting.lockedTarget.position;
                    float sqrDist = dif.sqrMagnitude;
                    if (sqrDist < closestDistSqr)
                    {//nearest target of the squadron
                        if ((squadron.squadMembers[i].targetting.lockedTarget.position -
                             motion.route.waypoints[motion.route.FindNearestWaypoint(squadron.squadMembers[i].targetting.lockedTarget.position)].position). 
                            sqrMagnitude < targetting.combatRange*targetting.combatRange){
                            closestDistSqr = sqrDist;
                            closestObj = squadron.squadMembers[i].targetting.lockedTarget;
                        }
                    }
                }
            }
		}
        return closestObj;
	}

	/// <summary>
	/// With timed true, a found target locks only once targettingTimer has run out; with timed
	/// false it locks at once, and either way the timer reloads to a value between
	/// targettingTime_easy and targettingTime_hard set by aggression.
	/// </summary>
	protected void LockingOnTarget(bool timed, Transform target){
		if(target != null){
			targetting.targettingTimer -= Time.deltaTime;

			if(targetting.targettingTimer <= 0.0f || timed == false){
				targetting.targettingTimer = MultiplyDifficulty(targetting.targettingTime_easy, targetting.targettingTime_hard, difficulty_aggression);
				
				// Only Patrol is promoted to Moving; a fighter in Moving or Engaging keeps its
				// state.
				if(currentState == FlightAIState.Patrol){
					currentState = FlightAIState.Moving;
				}

				targetting.lockedTarget = target;
				firing.leadingTarget.SetLastPosRot(target);

				if(squadron != null){//share 
					// Pushes this fighter's state and target to every squad member, starting from
					// index 0.
					for(int i = 0; i < squadron.squadMembers.Count; ++ i){
						squadron.squadMembers[i].currentState = currentState;
						squadron.squadMembers[i].targetting.lockedTarget = target;
                        squadron.squadMembers[i].firing.leadingTarget.SetLastPosRot(target);
					}
				}
			}
		}else{
			// With no candidate the timer still runs down but clamps at 0, so the next target
			// found locks immediately even on a timed search.
			if(targetting.targettingTimer > 0.0f){
				targetting.targettingTimer = Mathf.Max(targetting.targettingTimer - Time.deltaTime, 0.0f);
			}
		}
	}

	protected void MovingUpdate(){
		if(squadron == null || squadIndex == 0){
			if(targetting.lockedTarget != null){
				// Heads straight at the target, with no lead in this state.
				flight.PositionTarget = targetting.lockedTarget.position; 
				
				CombatRangeUpdate();

				Vector3 dif = (flight.myTransform.position - targetting.lockedTarget.position);
				// Inside engageStartRange, StartEngaging switches this fighter, and as leader its
				// followers, to Engaging.
				if(dif.sqrMagnitude < engagement.engageStartRange*engagement.engageStartRange){
					StartEngaging();
				}
			}

			// While a target is held, a replacement locks only after the timer; with none held, a
			// found target locks at once.
			SearchForTarget(targetting.lockedTarget != null);

			// A target dropped by CombatRangeUpdate, or one never found, sends the leader back to
			// patrol.
			if(targetting.lockedTarget == null){
				ReturnToPatrol();
			}
		}else{
			FollowSquadLeader();
		}
	}

    /// <summary>
    /// A linear blend where difficulty 0 gives easy and 1 gives hard; for example, easy 4, hard 2
    /// and difficulty 0.25 give 3.5.
    /// </summary>
    public float MultiplyDifficulty(float easy, float hard, float difficulty)
    {
        return easy + (hard - easy) * difficulty;
    }

    /// <summary>
    /// Unregisters the fighter so that push-away and squad loops stop reaching it.
    /// </summary>
    void OnDestroy(){
        AIFighters.Remove(this);
        if (squadron != null)
        {
            squadron.RemoveFromSquad(this);
        }
    }

	protected void PatrolUpdate(){
		if(squadron == null || squadIndex == 0){
			Transform waypoint = motion.route.waypoints[motion.currentWaypoint];
			
			flight.FollowTarget = true;
			flight.PositionTarget = waypoint.position;
			flight.speedMult = 1.0f;

			Vector3 dif = waypoint.position - flight.myTransform.position;
			if(dif.sqrMagnitude <= motion.waypointDistance*motion.waypointDistance)
            {//waypoint reached, move on to the next one
				// Wraps to 0 after the last waypoint, so the route loops.
				++ motion.currentWaypoint;
				if(motion.currentWaypoint >= motion.route.waypoints.Count){
					motion.currentWaypoint = 0;
				}
			}

			// Scans on the lock timer each patrol step; a lock moves the state to Moving.
			SearchForTarget(true);
		}else{
			FollowSquadLeader();
		}
	}


	/// <summary>
	/// Adds a velocity change along the separation to every other registered fighter within
	/// pushAwayRange; each fighter pushes the others in its own update.
	/// </summary>
	protected void PushAwayOtherAI(){
		foreach(CustomAIController fighter in AIFighters){
			if(fighter != this){
				Vector3 dif =  fighter.flight.myTransform.position - flight.myTransform.position;
				float distSqr = dif.sqrMagnitude;
				if(distSqr < motion.pushAwayRange * motion.pushAwayRange){
					// The push grows with distance up to the range; for example, strength 10,
					// range 50 and 20 apart give a magnitude of 4.
					Vector3 pushForce = (fighter.flight.myTransform.position - flight.myTransform.position) * (motion.pushStrength / motion.pushAwayRange);

					// Moved into the other fighter's local space so its forward component can be
					// zeroed, then rotated back, leaving only sideways and vertical push.
					pushForce = Quaternion.Inverse(fighter.flight.myTransform.rotation) * pushForce;
					pushForce.z = 0.0f;//no push along the other fighter's forward axis
                  
					pushForce = fighter.flight.myTransform.rotation * pushForce;
					fighter.flight.rigidbody.velocity += pushForce;
				}
			}
		}
	}

	protected void ReturnToPatrol(){
		currentState = FlightAIState.Patrol;

		if(squadron != null){
			// Starts at 1 because the caller set its own state above; followers get Patrol but
			// keep their lockedTarget.
			for(int i = 1; i < squadron.squadMembers.Count; ++ i){
				squadron.squadMembers[i].currentState = currentState;
			}
		}

		// Resumes at the waypoint nearest the current position rather than where patrol left off.
		motion.currentWaypoint = motion.route.FindNearestWaypoint(flight.myTransform.position);
	}

	/// <summary>
	/// Returns null when peaceful, teamless or between scans; only every checkTargetsTime seconds
	/// does it return the nearest enemy that passes the range, route and line-of-sight tests, which
	/// may also be null.
	/// </summary>
	protected Transform SearchForBestEnemy(){
		if(!targetting.peaceful){
		if(flight.team != null){
			targetting.checkTargetsTimer -= Time.deltaTime;
			if(targetting.checkTargetsTimer <= 0.0f){
				targetting.checkTargetsTimer = targetting.checkTargetsTime;

				float closestDistSqr = float.MaxValue;
				Transform closestObj = null;

                foreach (TeamManager.Team enemyTeam in flight.team.enemyTeams)
                {
                    foreach (Transform enemy in enemyTeam.teamObjects)
                    {
                        Vector3 dif = enemy.position - flight.myTransform.position;
                        float sqrDist = dif.sqrMagnitude;

                        if (sqrDist < closestDistSqr)
                        {
                            Vector3 targetDir = enemy.position - flight.myTransform.position;//combine range and angle
                            float frontDot = Vector3.Dot(flight.myTransform.forward, targetDir.normalized);
                            // Detection range shrinks toward the rear: a dot of 1 gives 1, 0 gives
                            // 0.625 and -1 gives 0.25; for example, a targetRange of 1000 reaches
                            // 250 directly behind.
                            float angleModifier = 0.25f + ((frontDot + 1.0f) / 2.0f) * 0.75f;//between .25f behind and 1f in front

                            float targetRange = targetting.targetRange * angleModifier;

                            if (sqrDist < targetRange * targetRange)
                            {
                                Vector3 dif2 = enemy.position - motion.route.waypoints[motion.route.FindNearestWaypoint(enemy.position)].position;
                                float sqrDist2 = dif2.sqrMagnitude;
                                if (sqrDist2 < targetting.combatRange*targetting.combatRange)//inside targetting zone
                                {
                                    float dist = dif.magnitude;

                                    // Any hit on avoidLayer between the fighter and the enemy
                                    // rejects that enemy.
                                    if (!Physics.Raycast(flight.myTransform.position, enemy.position - flight.myTransform.position, dist, flight.avoidLayer))
                                    {//line of sight is clear
                                        closestDistSqr = sqrDist;
                                        closestObj = enemy;
                                    }
                                }
                            }
                        }
                    }
                }
                return closestObj;
			}
		}
		return null;}
        else return null;
	}


	protected void SearchForTarget(bool timed){
		// A null result on a non-scan step still reaches LockingOnTarget, which then only runs its
		// timer down.
		Transform targ = SearchForBestEnemy();
        LockingOnTarget(timed, targ);
	}

	void Start () {
		// With no route assigned, PatrolRoute.FindNearestRoute supplies both the route and the
		// starting waypoint.
		if(motion.route == null){
			motion.route = PatrolRoute.FindNearestRoute(flight.myTransform, out motion.currentWaypoint);
		}else{
			motion.currentWaypoint = motion.route.FindNearestWaypoint(flight.myTransform.position);
		}
        
		if(squadron == null){
			squadron = AISquadron.FindOrCreateSquadron(this);
		}

		// The null check covers FindOrCreateSquadron yielding no squadron, in which case the
		// fighter flies alone.
		if(squadron != null){
			squadron.AddToSquad(this);
		}
	}

	protected void StartEngaging(){
		bool isSquadLeader = (squadron == null || squadIndex == 0);

		// A leader starts engaging on every follower first; a follower starts with startReturnTime
		// on its return timer, so it begins by breaking away.
		if(isSquadLeader && squadron != null){
			for(int i = 1; i < squadron.squadMembers.Count; ++ i){
				squadron.squadMembers[i].StartEngaging();
			}
		}
        else if (!isSquadLeader && squadron != null)
        {
			engagement.returnTimer = engagement.startReturnTime;
		}

		currentState = FlightAIState.Engaging;
		// Each fighter picks its own engagement target rather than inheriting its leader's.
		targetting.lockedTarget = LocateEngagementTarget();
		
		if(targetting.lockedTarget != null){
            firing.leadingTarget.SetLastPosRot(targetting.lockedTarget);
		}

		flight.speedMult = 1.0f;//default speed set
	}

    [System.Serializable]
    public class AIEngagement
    {

        public float engageStartRange;

        public float engageRange;

        public float dotCheckTime;
        [HideInInspector]
        public float dotCheckTimer;
        [HideInInspector]
        public float targetFrontDot;
        [HideInInspector]
        public float AIFrontDot;

        public float returnRange_easy;

        public float returnRange_hard;

        public float returnTime_easy;

        public float returnTime_hard;

        /// <summary>
        /// Seconds of breakaway left; while it is positive, EngageTargetUpdate flies away from the
        /// target.
        /// </summary>
        public float returnTimer;

        public float startReturnTime;
    }

    [System.Serializable]
    public class AIFiring
    {

        public float firingRange;
        public float firingAngle;
        public float offsetLerp;
        [HideInInspector]
        public float offsetResetTimer;
        /// <summary>
        /// The period between lead recalculations, also passed to LeadTargetOffset.
        /// </summary>
        public float offsetResetTime = 1.0f;

        public float aimOffset_easy;

        public float aimOffset_hard;
        public float angleLead;

        public float leadTargetMult;

        /// <summary>
        /// Projectile speeds at or above this skip leading.
        /// </summary>
        public float instantHitSpeed;
        [HideInInspector]
        public Vector3 desiredLeadingOffset;
        [HideInInspector]
        public Vector3 leadingOffset;

        public LeadTarget leadingTarget;
    }

    [System.Serializable]
    public class AIMotion
    {

        public float formationLockDistance;
        public float formationPosLerp;
        public float formationRotLerp;

        public float pushAwayRange;
        public float pushStrength;
        public PatrolRoute route;
        [HideInInspector]
        public int currentWaypoint;
        /// <summary>
        /// The radius within which a waypoint counts as reached, compared as a square.
        /// </summary>
        public float waypointDistance = 150f;
    }

    [System.Serializable]
    public class AITargetting
    {

        /// <summary>
        /// When set, SearchForBestEnemy returns nothing, though squad sharing and engagement can
        /// still assign a target.
        /// </summary>
        public bool peaceful;

        public Transform lockedTarget;

        [HideInInspector]
        public int targetClosestWP;
        public float targetRange;//detect

        public float checkTargetsTime;//radar searching time
        [HideInInspector]
        public float checkTargetsTimer;

        public float targettingTime_easy;

        public float targettingTime_hard;

        [HideInInspector]
        public float targettingTimer;

        /// <summary>
        /// The largest distance from a target to its nearest route waypoint at which it can still
        /// be chosen or kept.
        /// </summary>
        public float combatRange;
        public float combatRangeInterval;
        [HideInInspector]
        public float combatRangeRunningInterval;
    }

    /// <summary>
    /// Filled in Awake and emptied in OnDestroy; every fighter's push-away iterates over it.
    /// </summary>
    public static List<CustomAIController> AIFighters;

    public float difficulty_accuracy {
        // Own percentage times the squadron's (if any) times the global factor, clamped to 0..1;
        // for example, accuracy 80, squadron 50 and global 1 give 0.4.
        get { return Mathf.Clamp(((difficulty.accuracy / 100f) * (squadron == null ? 1.0f : (squadron.difficulty.accuracy / 100f))) * difficulty_global, 0f, 1f); }
    }

    public float difficulty_aggression {
        get { return Mathf.Clamp(((difficulty.aggression / 100f) * (squadron == null ? 1.0f : (squadron.difficulty.aggression / 100f))) * difficulty_global, 0f, 1f); }
    }

    public float difficulty_global {
        // Own difficulty percentage times the squadron's, clamped to 0..1; for example, 100 and 50
        // give 0.5.
        get { return Mathf.Clamp((difficulty.difficulty / 100f) * (squadron == null ? 1.0f : (squadron.difficulty.difficulty / 100f)), 0f, 1f); }
    }

}
