/*
 * Checks Destructable damage and death, debris and pool return, collision damage by tag, pooled
 * effect lights and turret targeting by building small scenes through Mission and EngineHost and
 * stepping frames. Each scene is built inside LoadScene's callback, and most tests take one Step
 * before acting so that Start-time setup, such as joining a team, has run. The frame counts passed
 * to Step carry the timing, and the asserted distances fit a step of 0.02 s: for example, 25
 * frames at 50 units a second cover the 10 and 20 units to the rock and the cloud.
 */
using UnityEngine;
using Xunit;

public class DamageTests : SceneTest
{
	/// <summary>
	/// Builds a Red-tagged plane with 50 health that joins its team through AddToTeam; the Step
	/// after loading lets it register, and the team-list check in the first test relies on that.
	/// </summary>
	Destructable Body(string tag)
	{
		Destructable body = null;
		EngineHost.LoadScene(() =>
		{
			Mission.Teams();
			GameObject plane = Mission.Make("plane", Vector3.zero);
			plane.tag = tag;
			plane.AddComponent<AddToTeam>();
			body = plane.AddComponent<Destructable>();
			body.health = 50f;
		});
		EngineHost.Step();
		return body;
	}

	[Fact]
	public void HurtIgnoresZeroOrLessAndAtZeroTheBodyDiesOnceLeavesItsTeamAndRunsOnDestroy()
	{
		Destructable body = Body("Red");
		Assert.Contains(body.transform, TeamManager.GetMyTeam("Red").teamObjects);
		int told = 0;
		body.onDestroy += () => told++;
		// Negative and zero damage must leave health at 50. Then 20 gives 30, the next 30 brings
		// it to 0 and kills it, and the extra 10 hits a body that is already dead, so onDestroy is
		// still counted only once.
		body.Hurt(-10f);
		body.Hurt(0f);
		Assert.Equal(50f, body.health);
		body.Hurt(20f);
		Assert.Equal(30f, body.health);
		body.Hurt(30f);
		body.Hurt(10f);
		Assert.Equal(1, told);
		// Removal waits for the next frame; after it, the stub's == treats the destroyed body as
		// null, and the team list must be empty.
		EngineHost.Step();
		Assert.True(body == null);
		Assert.Empty(TeamManager.GetMyTeam("Red").teamObjects);
	}

	[Fact]
	public void DebrisComesFromItsPoolWithTheBodysVelocityAndAPooledBodyGoesBackToItsPool()
	{
		// Both prefabs exist before the scene loads, so FindPoolByPrefab can find a pool for each;
		// ten frames then run before the first object is taken.
		GameObject debris = EngineHost.Prefab("debris");
		debris.AddComponent<Rigidbody>();
		ResourcePoolObj debrisPrefab = debris.AddComponent<ResourcePoolObj>();
		GameObject wreck = EngineHost.Prefab("wreck");
		wreck.AddComponent<Destructable>().destructedPrefab = debrisPrefab;
		ResourcePoolObj wreckPrefab = wreck.AddComponent<ResourcePoolObj>();
		EngineHost.LoadScene(() => Mission.Teams());
		ResourcePool wrecks = ResourcePool.FindPoolByPrefab(wreckPrefab);
		EngineHost.Step(10);
		Destructable body = wrecks.GetObjectFromPool(new Vector3(5f, 0f, 0f), Quaternion.identity).GetComponent<Destructable>();
		// The pooled body gets a velocity of 40 along z and one frame to move, so the debris
		// checks compare against a moved position and a non-zero velocity.
		body.gameObject.AddComponent<Rigidbody>().velocity = new Vector3(0f, 0f, 40f);
		EngineHost.Step();
		body.Die();
		// A body that came from a pool is deactivated rather than destroyed. The piece carries
		// Instantiate's clone name, matches the body's velocity of 40 along z and starts where the
		// body ended.
		Assert.False(body.gameObject.activeSelf);
		Rigidbody piece = System.Array.Find(Object.FindObjectsOfType<Rigidbody>(), r => r.name == "debris(Clone)");
		Near(new Vector3(0f, 0f, 40f), piece.velocity);
		Near(body.transform.position, piece.transform.position);
	}

	[Fact]
	public void CollisionDamageHurtsOncePerMatchingTagEntry()
	{
		CollisionDamage damage = null;
		GameObject rock = null;
		EngineHost.LoadScene(() =>
		{
			GameObject plane = Mission.Make("plane", Vector3.zero);
			plane.AddComponent<SphereCollider>();
			plane.AddComponent<Rigidbody>().velocity = new Vector3(0f, 0f, 50f);
			damage = plane.AddComponent<CollisionDamage>();
			damage.damageByCollision = 10f;
			// The duplicated tag is the point: 100 health ending at 80 means the one rock hit
			// counted 10 for each matching entry, while the untagged cloud at z 20 added nothing.
			damage.hitTags = new[] { "Scene", "Scene" };
			plane.GetComponent<Destructable>().health = 100f;
			rock = Mission.Make("rock", new Vector3(0f, 0f, 10f));
			rock.tag = "Scene";
			rock.AddComponent<SphereCollider>();
			Mission.Make("cloud", new Vector3(0f, 0f, 20f)).AddComponent<SphereCollider>();
		});
		// At 50 units a second the plane passes both the rock at 10 and the cloud at 20 within
		// these 25 frames.
		EngineHost.Step(25);
		Assert.Equal(80f, damage.GetComponent<Destructable>().health);
	}

	[Fact]
	public void AnEffectsLightFadesFromItsStartingIntensityEachTimeItIsResetWhileItFollowsItsHostAndGoesBackAfterItsLifeTime()
	{
		GameObject flash = EngineHost.Prefab("flash");
		flash.AddComponent<Light>().intensity = 3f;
		EffectObj effect = flash.AddComponent<EffectObj>();
		effect.lightMult = 10f;
		effect.lifeTime = 0.2f;
		ResourcePool pool = ResourcePool.FindPoolByPrefab(effect);
		EngineHost.Step(10);
		ResourcePoolObj shown = pool.GetObjectFromPool();
		Transform host = Mission.Make("host", new Vector3(4f, 0f, 0f)).transform;
		// Attach ties the shown effect to the host at x 4, so the position check expects it at the
		// host's position.
		shown.Attach(host);
		EngineHost.Step(5);
		// Intensity 3 with lightMult 10: after five frames (0.1 s) it is 3 − 10 × 0.1 = 2.
		// ResetAll must restore 3 and restart the 0.2 s life, so 11 more frames send the effect
		// back inactive.
		Assert.Equal(2f, shown.light.intensity, 3);
		Near(host.position, shown.transform.position);
		shown.ResetAll();
		Assert.Equal(3f, shown.light.intensity);
		EngineHost.Step(11);
		Assert.False(shown.gameObject.activeSelf);
	}

	[Fact]
	public void ATurretLocksTheNearestEnemyInRangeTurnsLeadsFiresAndDropsItOutOfRange()
	{
		TurretAI turret = null;
		Transform near = null;
		EngineHost.LoadScene(() =>
		{
			// Blue's enemy tags make the Red planes enemies. Of the three, 500 is beyond the 300
			// range, while 250 and −150 are in range; −150 is nearest, so the turret must pick it.
			Mission.Teams().teams[0].enemyTags = new[] { "Green", "Red" };
			GameObject tower = Mission.Make("tower", Vector3.zero);
			tower.tag = "Blue";
			tower.AddComponent<WeaponSystem>();
			turret = tower.AddComponent<TurretAI>();
			turret.targetRange = 300f;
			turret.rotateSpeed = 90f;
			turret.firingAngle = 5f;
			turret.offsetResetTime = 0.5f;
			turret.offsetLerp = 1f;
			turret.leadTargetMult = 1f;
			turret.rotateThis = tower.transform;
			Weapon gun = Mission.Make("gun", Vector3.zero, tower.transform).AddComponent<Weapon>();
			gun.firingData.projectilePrefab = Mission.ProjectilePrefab(1f, 200f, 1f);
			gun.firingData.projectileCount = 1;
			gun.ammoData.infiniteAmmo = true;
			turret.wep = gun;
			foreach (float x in new[] { 250f, -150f, 500f })
			{
				GameObject plane = Mission.Make("enemy " + x, new Vector3(x, 0f, 0f));
				plane.tag = "Red";
				plane.AddComponent<AddToTeam>();
				if (x < 0f) near = plane.transform;
			}
		});
		int shots = 0;
		turret.wep.onFire += () => shots++;
		EngineHost.Step(27);
		Assert.Equal(0, shots);
		Near(Vector3.zero, turret.leadingOffset);
		// The tower starts facing +z, 90 degrees from the enemy on −x. An angle of 43.2 left means
		// 46.8 degrees turned at 90 a second, still outside the 5-degree firing angle, so there is
		// no shot yet and no lead on a target that is not moving.
		Assert.Equal(43.2f, Quaternion.Angle(turret.transform.rotation, Quaternion.LookRotation(-Vector3.right)), 1);
		EngineHost.Step(33);
		Assert.True(shots > 0);
		// Moving the nearest enemy to −1000 puts it out of range, leaving only the one at +250, so
		// the turret must turn around to face +x.
		near.position = new Vector3(-1000f, 0f, 0f);
		EngineHost.Step(250);
		Assert.True(Vector3.Dot(turret.transform.forward, Vector3.right) > 0.99f, "turned to the enemy left in range: " + turret.transform.forward);
	}
}
