/*
 * AI fighter tests: each scene gets teams, a four-point patrol route and a projectile prefab from
 * Ground, fighters from Mission.Fighter grouped by Mission.Squadron, then frames are stepped and
 * names, team membership, waypoint order, formation, target locks, line of sight and the move from
 * patrol to engagement and back are checked. Duel sets up a one-on-one and returns the Blue hunter
 * after a single frame so its lock can be read.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class FighterTests : SceneTest
{
	/// <summary>
	/// East faces +x and West faces -x, so "ahead" and "behind" in the duel tests lie along the x
	/// axis.
	/// </summary>
	static readonly Quaternion East = Quaternion.LookRotation(Vector3.right);
	static readonly Quaternion West = Quaternion.LookRotation(-Vector3.right);
	PatrolRoute route;
	Projectile bullet;

	void Ground()
	{
		Mission.Teams();
		// A square of four waypoints 600 units from the origin at height 100, listed as west, +z,
		// east, -z.
		route = Mission.Route(new Vector3(-600f, 100f, 0f), new Vector3(0f, 100f, 600f), new Vector3(600f, 100f, 0f), new Vector3(0f, 100f, -600f));
		bullet = Mission.ProjectilePrefab(25f, 400f, 2f);
	}

	[Fact]
	public void SquadMembersAreNamedNumberedAndTaggedFromTheSquad()
	{
		CustomAIController a = null, b = null;
		EngineHost.LoadScene(() =>
		{
			Ground();
			a = Mission.Fighter("x", new Vector3(-700f, 100f, 0f), East, bullet, 0.2f);
			b = Mission.Fighter("y", new Vector3(-740f, 100f, 0f), East, bullet, 0.2f);
			Mission.Squadron("Hawk", "Blue", route, a, b);
		});
		EngineHost.Step();
		// Names are the squad name plus a 1-based number, while squadIndex is 0-based.
		Assert.Equal(new[] { "Hawk 1", "Hawk 2" }, new[] { a.name, b.name });
		Assert.Equal(new[] { 0, 1 }, new[] { a.squadIndex, b.squadIndex });
		Assert.Equal("Blue", b.gameObject.tag);
		// The squad's team string becomes the tag, and the fighter's flight holds the same team
		// object TeamManager returns, whose teamObjects also lists the fighter.
		Assert.Same(TeamManager.GetMyTeam("Blue"), b.flight.team);
		Assert.Contains(b.transform, TeamManager.GetMyTeam("Blue").teamObjects);
	}

	[Fact]
	public void TheLeaderFliesTheWaypointsInOrderAndWrapsWhileAFollowerHoldsItsSlot()
	{
		CustomAIController leader = null, follower = null;
		EngineHost.LoadScene(() =>
		{
			Ground();
			leader = Mission.Fighter("x", new Vector3(-900f, 100f, 0f), East, bullet, 0.2f);
			follower = Mission.Fighter("y", new Vector3(-940f, 100f, -35f), East, bullet, 0.2f);
			Mission.Squadron("Hawk", "Blue", route, leader, follower);
		});
		var visited = new List<int>();
		// Records each new value of the leader's currentWaypoint, stopping after six entries or
		// 6000 frames; 0, 1, 2, 3, 0, 1 shows the order and the wrap from the last waypoint back
		// to the first.
		for (int frame = 0; frame < 6000 && visited.Count < 6; frame++)
		{
			EngineHost.Step();
			if (visited.Count == 0 || visited[visited.Count - 1] != leader.motion.currentWaypoint) visited.Add(leader.motion.currentWaypoint);
		}
		Assert.Equal(new[] { 0, 1, 2, 3, 0, 1 }, visited);
		// The slot is 40 units along the leader's local -x and 35 along its local -z, in the
		// leader's current rotation; the follower must be within 40 units of it.
		Vector3 slot = leader.transform.position + leader.transform.rotation * new Vector3(-40f, 0f, -35f);
		Assert.True((follower.transform.position - slot).magnitude < 40f, "follower off its slot by " + (follower.transform.position - slot).magnitude);
		Assert.Equal(FlightAIState.Patrol, follower.currentState);
	}

	CustomAIController Duel(Vector3 enemyAt, bool peaceful = false)
	{
		CustomAIController hunter = null;
		EngineHost.LoadScene(() =>
		{
			Ground();
			hunter = Mission.Fighter("x", new Vector3(-600f, 100f, 0f), East, bullet, 0.2f);
			// Only the hunter's peaceful flag varies; the prey is made peaceful in every duel.
			hunter.targetting.peaceful = peaceful;
			Mission.Squadron("Hawk", "Blue", route, hunter);
			CustomAIController prey = Mission.Fighter("y", enemyAt, East, bullet, 0.2f);
			prey.targetting.peaceful = true;
			Mission.Squadron("Crow", "Red", route, prey);
		});
		EngineHost.Step();
		return hunter;
	}

	[Fact]
	public void AnEnemyAheadIsLockedButTheSameDistanceBehindOrWhilePeacefulIsNot()
	{
		// The hunter at x = -600 faces +x: the enemy at 300 is 900 ahead and the one at -1500 is
		// 900 behind, and only the one ahead is locked.
		Assert.Equal("Crow 1", Duel(new Vector3(300f, 100f, 0f)).targetting.lockedTarget.name);
		Assert.Null(Duel(new Vector3(-1500f, 100f, 0f)).targetting.lockedTarget);
		Assert.Null(Duel(new Vector3(300f, 100f, 0f), true).targetting.lockedTarget);
	}

	[Fact]
	public void AnObstacleOnTheAvoidLayerBlocksTheLineOfSight()
	{
		EngineHost.LoadScene(() =>
		{
			// The rock at x = -200 lies on the line from the hunter at -600 to the enemy at 300,
			// with a radius of 50.
			GameObject rock = Mission.Make("Rock", new Vector3(-200f, 100f, 0f));
			rock.layer = 8;
			rock.AddComponent<SphereCollider>().radius = 50f;
		});
		CustomAIController hunter = null;
		EngineHost.LoadScene(() =>
		{
			Ground();
			hunter = Mission.Fighter("x", new Vector3(-600f, 100f, 0f), East, bullet, 0.2f);
			// 1 << 8 is a layer mask with only bit 8 set (256), selecting the rock's layer 8.
			hunter.GetComponent<FlightSystem>().avoidLayer = 1 << 8;
			Mission.Squadron("Hawk", "Blue", route, hunter);
			Mission.Squadron("Crow", "Red", route, Mission.Fighter("y", new Vector3(300f, 100f, 0f), East, bullet, 0.2f));
		});
		EngineHost.Step();
		Assert.Null(hunter.targetting.lockedTarget);
	}

	[Fact]
	public void TheLockIsSharedTheLeaderEngagesFiresAndReturnsToPatrolWhenTheTargetIsGone()
	{
		CustomAIController leader = null, wing = null, prey = null;
		EngineHost.LoadScene(() =>
		{
			Ground();
			leader = Mission.Fighter("x", new Vector3(-600f, 100f, 0f), East, bullet, 0.2f);
			wing = Mission.Fighter("y", new Vector3(-640f, 100f, -35f), East, bullet, 0.2f);
			Mission.Squadron("Hawk", "Blue", route, leader, wing);
			prey = Mission.Fighter("z", new Vector3(600f, 100f, 0f), West, bullet, 0.2f);
			prey.targetting.peaceful = true;
			prey.GetComponent<FlightSystem>().speed = 0f;
			Mission.Squadron("Crow", "Red", route, prey);
		});
		EngineHost.Step();
		// After one frame the wing already shares the leader's lock and is Moving, not yet
		// Engaging.
		Assert.Equal(FlightAIState.Moving, wing.currentState);
		Assert.Same(prey.transform, wing.targetting.lockedTarget);
		int shots = 0;
		leader.GetComponentInChildren<Weapon>().onFire += () => shots++;
		// Steps until the leader's weapon fires once, for at most 1000 frames.
		for (int frame = 0; frame < 1000 && shots == 0; frame++) EngineHost.Step();
		Assert.Equal(FlightAIState.Engaging, leader.currentState);
		Assert.Equal(FlightAIState.Engaging, wing.currentState);
		Assert.True(shots > 0);
		// The two started 1200 apart on x with the prey's speed at 0, so a gap below 600 shows the
		// leader closed in.
		Assert.True((leader.transform.position - prey.transform.position).magnitude < 600f);
		Object.Destroy(prey.gameObject);
		EngineHost.Step(2);
		Assert.Equal(FlightAIState.Patrol, leader.currentState);
		Assert.Equal(FlightAIState.Patrol, wing.currentState);
		// Back on patrol, the leader is expected to resume at the waypoint nearest its current
		// position.
		Assert.Equal(route.FindNearestWaypoint(leader.transform.position), leader.motion.currentWaypoint);
	}

	[Fact]
	public void AFighterInNoSquadListJoinsTheSquadOfItsNameOrANewOneOnItsOwnTeam()
	{
		CustomAIController loner = null, stray = null;
		AISquadron hawk = null;
		EngineHost.LoadScene(() =>
		{
			Ground();
			hawk = Mission.Squadron("Hawk", "Blue", route, Mission.Fighter("x", new Vector3(-600f, 100f, 0f), East, bullet, 0.2f));
			loner = Mission.Fighter("y", new Vector3(-640f, 100f, 0f), East, bullet, 0.2f);
			// Neither fighter is passed to Mission.Squadron; squadName and tag alone decide where
			// they go.
			loner.squadName = "Hawk";
			loner.gameObject.tag = "Blue";
			stray = Mission.Fighter("z", new Vector3(640f, 100f, 0f), West, bullet, 0.2f);
			stray.squadName = "Crow";
			stray.gameObject.tag = "Red";
		});
		EngineHost.Step();
		// loner joins the existing Hawk squad as its second member; stray gets a new squad named
		// Crow on Red, whose team then lists only stray.
		Assert.Same(hawk, loner.squadron);
		Assert.Equal("Hawk 2", loner.name);
		Assert.Equal("Crow", stray.squadron.squadName);
		Assert.Equal("Crow 1", stray.name);
		Assert.Same(TeamManager.GetMyTeam("Red"), stray.flight.team);
		Assert.Single(TeamManager.GetMyTeam("Red").teamObjects, stray.transform);
	}
}
