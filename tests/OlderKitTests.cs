/*
 * Exercises the older plane kit: ramming and scoring, mission failure, WeaponController with
 * MoverBullet launchers, RequireComponent chains and cloning of the player prefab, MotionControls
 * velocity limits and patrol-point stepping. Level builds the teams, a LevelControl whose failure
 * animation is the sign kept in failSign, and the GameManager that holds the score. Scenes load
 * through EngineHost and advance with Step. Results are read back through the stub's == on
 * destroyed objects and, for the patrol index, through reflection.
 */
using System.Reflection;
using UnityEngine;
using Xunit;

public class OlderKitTests : SceneTest
{
	MA_Sprite failSign;

	/// <summary>
	/// Level must run inside a LoadScene callback; failSign is kept so a test can later ask whether
	/// the failure animation played.
	/// </summary>
	GameManager Level()
	{
		Mission.Teams();
		Mission.Make("control", Vector3.zero).AddComponent<LevelControl>().missionFailedAnimations = Plays(failSign = Sign("fail sign"));
		return Mission.Make("game", Vector3.zero).AddComponent<GameManager>();
	}

	[Fact]
	public void AnEnemyRammedByThePlayerDiesAndScoresAndThePlayersDeathFailsTheMission()
	{
		GameManager game = null;
		FlightSystem player = null;
		GameObject enemy = null;
		EngineHost.LoadScene(() =>
		{
			game = Level();
			player = Player(Vector3.zero);
			player.gameObject.AddComponent<SphereCollider>().radius = 5f;
			player.gameObject.AddComponent<DamageManager>().HP = 50;
			enemy = Mission.Make("enemy", new Vector3(0f, 0f, 30f));
			enemy.AddComponent<SphereCollider>().radius = 5f;
			enemy.AddComponent<DamageManager>();
			enemy.AddComponent<EnemyDead>();
			// FlightOnHit reacts to the tag Blue. Within 40 frames the 30-unit gap closes, and the
			// ram must kill the enemy and add 250 to the score without failing the mission.
			enemy.AddComponent<FlightOnHit>().Tag = new[] { "Blue" };
		});
		EngineHost.Step(40);
		Assert.True(enemy == null);
		Assert.Equal(250, game.score);
		Assert.False(Played(failSign));
		// With HP 50, 50 damage is lethal; the enemy is already destroyed here and goes in only as
		// the damage's source. After the next frame the fail sign must have played and the player
		// must be gone.
		player.GetComponent<DamageManager>().ApplyDamage(50, enemy);
		EngineHost.Step();
		Assert.True(Played(failSign));
		Assert.True(player == null);
	}

	[Fact]
	public void TheWeaponControllerSwitchesAndLaunchesMoverBulletsThatFlyAndExpire()
	{
		WeaponController controller = null;
		EngineHost.LoadScene(() =>
		{
			GameObject prefab = EngineHost.Prefab("bullet");
			prefab.AddComponent<Rigidbody>();
			MoverBullet bullet = prefab.AddComponent<MoverBullet>();
			bullet.Lifetime = 1;
			bullet.RigidbodyProjectile = true;
			GameObject ship = Mission.Make("ship", Vector3.zero);
			foreach (float x in new[] { -3f, 3f })
			{
				WeaponLauncher launcher = Mission.Make("launcher", new Vector3(x, 0f, 0f), ship.transform).AddComponent<WeaponLauncher>();
				// Both launchers share one bullet prefab with Lifetime 1; placing them at x −3 and
				// x 3 makes the chosen launcher visible in the bullet's x.
				launcher.Missile = bullet;
			}
			controller = ship.AddComponent<WeaponController>();
		});
		EngineHost.Step();
		// One switch selects the launcher at x 3. The second LaunchWeapon in the same frame must
		// add no bullet, so only one flies, and its owner is the ship.
		controller.SwitchWeapon();
		controller.LaunchWeapon();
		controller.LaunchWeapon();
		MoverBullet[] flying = Object.FindObjectsOfType<MoverBullet>();
		Assert.Single(flying);
		Assert.Same(controller.gameObject, flying[0].Owner);
		EngineHost.Step(25);
		// After 25 frames the bullet has gone 40 along z from x 3. Switching back and launching
		// adds a second bullet, and 30 more frames carry the first one past its Lifetime of 1.
		Near(new Vector3(3f, 0f, 40f), flying[0].transform.position);
		controller.SwitchWeapon();
		controller.LaunchWeapon();
		Assert.Equal(2, Object.FindObjectsOfType<MoverBullet>().Length);
		EngineHost.Step(30);
		Assert.True(flying[0] == null);
	}

	[Fact]
	public void PlaneKitsBringTheComponentsTheyRequire()
	{
		GameObject ai = EngineHost.Prefab("ai");
		ai.AddComponent<Plane_AI>();
		// Adding only Plane_AI or Plane_Player must pull in these components through the
		// RequireComponent handling in AddComponent.
		Assert.NotNull(ai.GetComponent<CustomAIController>());
		Assert.NotNull(ai.GetComponent<FlightSystem>());
		GameObject player = EngineHost.Prefab("player");
		player.AddComponent<Plane_Player>();
		PlayerManager manager = player.GetComponent<PlayerManager>();
		Assert.NotNull(player.GetComponent<PlayerDead>());
		Assert.NotNull(player.GetComponent<PlayerGUITargets>());
		Assert.NotNull(player.GetComponent<Indicator>());
		Assert.NotNull(player.GetComponent<FlightSystem>());
		GameObject copy = (GameObject)Object.Instantiate(player);
		// The clone's PlayerControl must point at the clone's own PlayerFlightInput, not at the
		// prefab's.
		Assert.Same(copy.GetComponent<PlayerFlightInput>(), copy.GetComponent<PlayerManager>().PlayerControl);
	}

	[Fact]
	public void MotionControlsClampTheHeldVelocityPerLocalAxis()
	{
		MotionControls controls = null;
		EngineHost.LoadScene(() =>
		{
			Mission.Teams();
			PatrolRoute route = Mission.Route(new Vector3(0f, 0f, 500f), new Vector3(500f, 0f, 0f));
			CustomAIController ai = Mission.Fighter("ai", Vector3.zero, Quaternion.identity, Mission.ProjectilePrefab(1f, 1f, 1f), 1f);
			Mission.Squadron("Hawk", "Blue", route, ai);
			controls = ai.gameObject.AddComponent<MotionControls>();
			controls.route = route;
		});
		EngineHost.Step();
		Transform t = controls.transform;
		controls.maxVelocity = 50f;
		// The local velocity (−10, 0, 80) is set directly and must read back after one frame as
		// (0, 0, 50): forward speed held to maxVelocity 50 and the sideways part gone.
		controls._velocity = t.TransformDirection(new Vector3(-10f, 0f, 80f));
		EngineHost.Step();
		Near(new Vector3(0f, 0f, 50f), t.InverseTransformDirection(controls._velocity));
	}

	/// <summary>
	/// With four route points, Path wraps from 3 to 0, PingPong repeats each end once before
	/// turning back, and OneShot runs one past the last index to 4 and stays there.
	/// </summary>
	[Theory]
	[InlineData(PatrolRoute.Types.Path, new[] { 1, 2, 3, 0, 1 })]
	[InlineData(PatrolRoute.Types.PingPong, new[] { 1, 2, 3, 3, 2, 1, 0, 0, 1 })]
	[InlineData(PatrolRoute.Types.OneShot, new[] { 1, 2, 3, 4, 4 })]
	public void OnWaitEndStepsThePatrolPointByTheRouteType(PatrolRoute.Types type, int[] expected)
	{
		MotionControls controls = null;
		EngineHost.LoadScene(() =>
		{
			PatrolRoute route = Mission.Route(Vector3.zero, Vector3.one, Vector3.right, Vector3.up);
			route.patrolType = type;
			controls = Mission.Make("ship", Vector3.zero).AddComponent<MotionControls>();
			controls.route = route;
		});
		// currentPoint is private, so it is read by reflection; if the field is renamed, GetField
		// returns null and the test fails.
		FieldInfo point = typeof(MotionControls).GetField("currentPoint", BindingFlags.NonPublic | BindingFlags.Instance);
		var seen = new int[expected.Length];
		for (int i = 0; i < expected.Length; i++)
		{
			controls.gameObject.SendMessage("OnWaitEnd");
			seen[i] = (int)point.GetValue(controls);
		}
		Assert.Equal(expected, seen);
	}
}
