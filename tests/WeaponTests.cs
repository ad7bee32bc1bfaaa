/*
 * Tests Weapon and WeaponSystem firing: refire spacing, ammo reload, alternating firing points,
 * projectile speed, lifetime and pooling, team filtering, end-of-life detonation and
 * self-guidance. Rack builds one Blue plane with a single gun, lets setUp change it, steps one
 * frame, sets the team and counts shots in a field. HoldTrigger calls FireWeapon once per frame.
 * The asserted counts fit a frame of 0.02 s: 50 frames at a refire rate of 0.1 give 10 shots.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class WeaponTests : SceneTest
{
	Weapon gun;
	WeaponSystem rack;
	/// <summary>
	/// shots is not reset when Rack runs again, so only totals within one rack are checked.
	/// </summary>
	int shots;

	/// <summary>A rack on team Blue with one gun; Blue's enemy Red has a target 100 ahead.</summary>
	void Rack(System.Action<Weapon> setUp, Projectile bullet = null)
	{
		EngineHost.LoadScene(() =>
		{
			Mission.Teams();
			GameObject plane = Mission.Make("plane", Vector3.zero);
			rack = plane.AddComponent<WeaponSystem>();
			gun = Mission.Make("gun", Vector3.zero, plane.transform).AddComponent<Weapon>();
			gun.firingData.projectilePrefab = bullet ?? Mission.ProjectilePrefab(30f, 100f, 1f);
			gun.firingData.projectileCount = 1;
			setUp(gun);
		});
		EngineHost.Step();
		// SetTeam runs after the first Step, so the rack joins Blue after its own setup has run.
		rack.SetTeam(TeamManager.GetMyTeam("Blue"));
		gun.onFire += () => shots++;
	}

	Destructable Target(string tag, Vector3 at)
	{
		GameObject target = Mission.Make("target", at);
		target.tag = tag;
		target.AddComponent<SphereCollider>().radius = 5f;
		Destructable body = target.AddComponent<Destructable>();
		// 100 health means a 30-damage shot leaves 70.
		body.health = 100f;
		return body;
	}

	void HoldTrigger(int frames)
	{
		for (int i = 0; i < frames; i++)
		{
			rack.FireWeapon();
			EngineHost.Step();
		}
	}

	[Fact]
	public void TheRefireRateSpacesTheShots()
	{
		Rack(g => { g.ammoData.infiniteAmmo = true; g.firingData.refireRate = 0.1f; });
		HoldTrigger(50);
		Assert.Equal(10, shots);
		Weapon spare = Mission.Make("spare", Vector3.zero, rack.transform).AddComponent<Weapon>();
		EngineHost.Step();
		// NextWeapon selects the spare, which is then destroyed. The second NextWeapon must come
		// back to the first gun, and 10 frames at a 0.1 s refire give two more shots, for 12.
		rack.NextWeapon();
		Object.Destroy(spare.gameObject);
		EngineHost.Step();
		rack.NextWeapon();
		HoldTrigger(10);
		Assert.Equal(12, shots);
	}

	[Fact]
	public void AmmoReloadsAsAFullClipOrOneByOne()
	{
		Rack(g => { g.ammoData.maxAmmo = 3; g.ammoData.ammoRegainTime = 0.5f; });
		// Three rounds go in ten frames, leaving 0; 25 frames, the 0.5 s regain time, refill the
		// whole clip at once.
		HoldTrigger(10);
		Assert.Equal(3, shots);
		Assert.Equal(0, gun.ammoData.curAmmo);
		EngineHost.Step(25);
		Assert.Equal(3, gun.ammoData.curAmmo);

		// With regainPerOne the clip refills one round per 0.5 s instead, so there is 1 after 25
		// frames and 2 after 50.
		Rack(g => { g.ammoData.maxAmmo = 3; g.ammoData.ammoRegainTime = 0.5f; g.ammoData.regainPerOne = true; });
		HoldTrigger(3);
		EngineHost.Step(25);
		Assert.Equal(1, gun.ammoData.curAmmo);
		EngineHost.Step(25);
		Assert.Equal(2, gun.ammoData.curAmmo);
	}

	[Fact]
	public void ShotsLeaveTheFiringPointsInTurn()
	{
		Rack(g =>
		{
			g.ammoData.infiniteAmmo = true;
			g.firingData.firingPoints = new[] { Mission.Make("left", new Vector3(-5f, 0f, 0f)).transform, Mission.Make("right", new Vector3(5f, 0f, 0f)).transform };
		});
		var xs = new System.Collections.Generic.List<float>();
		for (int i = 0; i < 3; i++)
		{
			rack.FireWeapon();
			// The newest shot has moved least, so the lowest z picks the one just fired.
			xs.Add(Object.FindObjectsOfType<Projectile>().OrderBy(p => p.transform.position.z).First().transform.position.x);
			EngineHost.Step();
		}
		Assert.Equal(new[] { -5f, 5f, -5f }, xs);
	}

	[Fact]
	public void AProjectileTakesTheLauncherVelocityAndGoesBackToItsPoolAtTheEndOfItsLife()
	{
		Rack(g => g.ammoData.infiniteAmmo = true);
		rack.FireWeapon(new Vector3(0f, 0f, 50f));
		Projectile shot = Object.FindObjectOfType<Projectile>();
		EngineHost.Step(10);
		// Ten frames at the gun's speed of 100 plus the launcher's 50 cover 30 units along z.
		Assert.Equal(30f, shot.transform.position.z, 2);
		// 55 frames pass the one-second life, so the shot must be back in the pool; a later shot
		// must reuse it without growing the pool.
		EngineHost.Step(45);
		Assert.False(shot.gameObject.activeSelf);
		ResourcePool pool = ResourcePool.pools[0];
		int pooled = pool.pool.Count;
		Assert.Contains(shot, pool.pool);
		EngineHost.Step(10);
		rack.FireWeapon();
		Assert.Equal(pooled, pool.pool.Count);
		Assert.Contains(Object.FindObjectOfType<Projectile>(), pool.pool);
	}

	[Fact]
	public void AProjectileHurtsAnEnemyButPassesThroughItsOwnSide()
	{
		Rack(g => g.ammoData.infiniteAmmo = true);
		Destructable friend = Target("Blue", new Vector3(0f, 0f, 20f));
		Destructable enemy = Target("Red", new Vector3(0f, 0f, 50f));
		rack.FireWeapon();
		EngineHost.Step(30);
		// The Blue target at z 20 stands in the path but must keep 100 health; the Red one at z 50
		// loses the shot's 30.
		Assert.Equal(100f, friend.health);
		Assert.Equal(70f, enemy.health);
	}

	[Fact]
	public void AProjectileDetonatesAtTheEndOfLifeAndLingersHiddenAfterAHit()
	{
		Projectile bullet = Mission.ProjectilePrefab(30f, 100f, 0.2f);
		bullet.detonateEndLife = true;
		bullet.afterHitLinger = 0.5f;
		GameObject flash = EngineHost.Prefab("flash");
		bullet.hitEffectPrefab = flash.AddComponent<ResourcePoolObj>();
		bullet.noRenderOnHit = new Renderer[] { bullet.gameObject.AddComponent<MeshRenderer>() };
		Rack(g => g.ammoData.infiniteAmmo = true, bullet);
		rack.FireWeapon();
		Projectile shot = Object.FindObjectOfType<Projectile>();
		// With a life of 0.2, 11 frames end it: the flash must exist and the renderer must be
		// hidden, while the shot stays active through its 0.5 s linger, which ends within the next
		// 25 frames.
		EngineHost.Step(11);
		Assert.Contains(Object.FindObjectsOfType<ResourcePoolObj>(), o => o.name == "flash(Clone)");
		Assert.False(shot.GetComponent<MeshRenderer>().enabled);
		Assert.True(shot.gameObject.activeSelf);
		EngineHost.Step(25);
		Assert.False(shot.gameObject.activeSelf);
	}

	[Fact]
	public void ASelfGuidedProjectileTurnsTowardItsLockedTarget()
	{
		GameObject prefab = EngineHost.Prefab("missile");
		prefab.AddComponent<SphereCollider>();
		Projectile missile = prefab.AddComponent<Projectile>();
		PM_SelfGuide guide = prefab.AddComponent<PM_SelfGuide>();
		guide.projectileSpeed = 50f;
		guide.rotateSpeed = 90f;
		guide.velocityAdjust = 5f;
		Rack(g => g.ammoData.infiniteAmmo = true, missile);
		// The target sits on +x while the missile starts heading +z, so after 50 frames both its
		// heading and its position must have turned toward +x.
		rack.lockedTarget = Mission.Make("target", new Vector3(200f, 0f, 0f)).transform;
		rack.FireWeapon();
		Projectile shot = Object.FindObjectOfType<Projectile>();
		EngineHost.Step(50);
		Assert.True(shot.transform.forward.x > 0.5f, "heading " + shot.transform.forward);
		Assert.True(shot.transform.position.x > 5f);
	}
}
