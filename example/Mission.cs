using UnityEngine;

/// <summary>
/// Does the part a Unity scene file would: makes the game's objects out of its own components
/// and sets their inspector values. Build it inside EngineHost.LoadScene so Awake sees them set.
/// </summary>
public static class Mission
{
	public static GameObject Make(string name, Vector3 position, Transform parent = null)
	{
		var go = new GameObject(name);
		if (parent != null) go.transform.parent = parent;
		go.transform.position = position;
		return go;
	}

	/// <summary>Teams "Blue" and "Red", each the other's enemy.</summary>
	public static TeamManager Teams()
	{
		TeamManager manager = Make("Teams", Vector3.zero).AddComponent<TeamManager>();
		manager.teams.Add(new TeamManager.Team { tagName = "Blue", enemyTags = new[] { "Red" }, teamColor = new Color(0f, 0f, 1f) });
		manager.teams.Add(new TeamManager.Team { tagName = "Red", enemyTags = new[] { "Blue" }, teamColor = new Color(1f, 0f, 0f) });
		return manager;
	}

	/// <summary>A route whose children, named by number, are its waypoints.</summary>
	public static PatrolRoute Route(params Vector3[] points)
	{
		GameObject route = Make("Route", Vector3.zero);
		for (int i = 0; i < points.Length; i++) Make((i + 1).ToString(), points[i], route.transform);
		return route.AddComponent<PatrolRoute>();
	}

	/// <summary>A pooled projectile prefab, kept out of the scene.</summary>
	public static Projectile ProjectilePrefab(float damage, float speed, float lifeTime)
	{
		GameObject prefab = EngineHost.Prefab("Bullet");
		prefab.AddComponent<SphereCollider>().radius = 5f;
		Projectile projectile = prefab.AddComponent<Projectile>();
		projectile.damage = damage;
		projectile.lifeTime = lifeTime;
		prefab.AddComponent<PM_Simple>().projectileSpeed = speed;
		return projectile;
	}

	/// <summary>A plane: body, collider, flight, weapon system with one gun, health.</summary>
	public static FlightSystem Plane(string name, Vector3 position, Quaternion rotation, Projectile bullet, float refireRate)
	{
		GameObject plane = Make(name, position);
		plane.transform.rotation = rotation;
		plane.AddComponent<SphereCollider>().radius = 10f;
		plane.AddComponent<WeaponSystem>();
		FlightSystem flight = plane.AddComponent<FlightSystem>();
		flight.speed = 80f;
		flight.turnSpeed = 70f;
		Weapon gun = Make("Gun", position + rotation * new Vector3(0f, 0f, 12f), plane.transform).AddComponent<Weapon>();
		gun.transform.rotation = rotation;
		gun.firingData.projectilePrefab = bullet;
		gun.firingData.projectileCount = 1;
		gun.firingData.refireRate = refireRate;
		gun.ammoData.infiniteAmmo = true;
		plane.AddComponent<Destructable>().health = 100f;
		return flight;
	}

	/// <summary>An AI fighter with settings that make it patrol, lock, engage and fire.</summary>
	public static CustomAIController Fighter(string name, Vector3 position, Quaternion rotation, Projectile bullet, float refireRate)
	{
		CustomAIController ai = Plane(name, position, rotation, bullet, refireRate).gameObject.AddComponent<CustomAIController>();
		ai.targetting.targetRange = 1500f;
		ai.targetting.checkTargetsTime = 0.5f;
		ai.targetting.targettingTime_easy = 1f;
		ai.targetting.targettingTime_hard = 0.5f;
		ai.targetting.combatRange = 1500f;
		ai.targetting.combatRangeInterval = 1f;
		ai.engagement.engageStartRange = 700f;
		ai.engagement.engageRange = 1200f;
		ai.engagement.dotCheckTime = 0.2f;
		ai.engagement.returnRange_easy = 60f;
		ai.engagement.returnRange_hard = 40f;
		ai.engagement.returnTime_easy = 2f;
		ai.engagement.returnTime_hard = 1.5f;
		ai.engagement.startReturnTime = 1f;
		ai.firing.firingRange = 600f;
		ai.firing.firingAngle = 15f;
		ai.firing.offsetLerp = 2f;
		ai.firing.leadTargetMult = 1f;
		ai.firing.instantHitSpeed = 1000f;
		ai.motion.formationLockDistance = 150f;
		ai.motion.formationPosLerp = 2f;
		ai.motion.formationRotLerp = 2f;
		ai.motion.pushAwayRange = 30f;
		ai.motion.pushStrength = 1f;
		return ai;
	}

	/// <summary>A squadron on the given team tag, with its members already listed.</summary>
	public static AISquadron Squadron(string name, string teamTag, PatrolRoute route, params CustomAIController[] members)
	{
		GameObject squadObj = Make(name, Vector3.zero);
		squadObj.tag = teamTag;
		AISquadron squad = squadObj.AddComponent<AISquadron>();
		squad.squadName = name;
		squad.route = route;
		squad.squadMembers.AddRange(members);
		return squad;
	}

	/// <summary>Two squadrons of two fighters on opposite teams over one route, a projectile pool
	/// behind each gun, and the goal of eliminating the Red squadron.</summary>
	public static LG_Eliminate Build()
	{
		Teams();
		Make("Sounds", Vector3.zero).AddComponent<GameSounds>();
		Make("LevelControl", Vector3.zero).AddComponent<LevelControl>();
		PatrolRoute route = Route(new Vector3(-600f, 100f, 0f), new Vector3(0f, 100f, 600f), new Vector3(600f, 100f, 0f), new Vector3(0f, 100f, -600f));
		Projectile bullet = ProjectilePrefab(25f, 400f, 2f);
		Quaternion east = Quaternion.LookRotation(Vector3.right);
		Quaternion west = Quaternion.LookRotation(-Vector3.right);
		CustomAIController blue1 = Fighter("blue-a", new Vector3(-700f, 100f, 0f), east, bullet, 0.15f);
		CustomAIController blue2 = Fighter("blue-b", new Vector3(-740f, 100f, -35f), east, bullet, 0.15f);
		CustomAIController red1 = Fighter("red-a", new Vector3(700f, 100f, 60f), west, bullet, 0.2f);
		CustomAIController red2 = Fighter("red-b", new Vector3(740f, 100f, 95f), west, bullet, 0.2f);
		Squadron("Blue", "Blue", route, blue1, blue2);
		Squadron("Red", "Red", route, red1, red2);
		GameObject goals = Make("Goals", Vector3.zero);
		LG_Eliminate eliminate = goals.AddComponent<LG_Eliminate>();
		eliminate.goalName = "Red squadron down";
		eliminate.eliminateName = "Red fighters";
		eliminate.eliminateThese = new[] { red1.gameObject, red2.gameObject };
		goals.AddComponent<LevelGoalManager>().goals = new LevelGoal[] { eliminate };
		return eliminate;
	}
}
