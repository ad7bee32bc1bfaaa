/*
 * Builds the mission inside a scene load and hooks each fighter's destruction and gun fire. It
 * then steps frames until the first goal completes or 9000 frames pass, printing locks, hits and
 * goal progress whenever they change. Returns 0 when the goal was done, otherwise 1.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The start: builds one small mission from the game's components, runs it on the engine
/// stand-in and prints what the game's code did.
/// </summary>
public static class Program
{
	public static int Main()
	{
		// The first call records the static fields' starting values, so it must come before the
		// mission changes any of them.
		EngineHost.ClearScene(typeof(TeamManager).Assembly);
		LG_Eliminate goal = null;
		EngineHost.LoadScene(() => goal = Mission.Build());
		var fighters = new List<CustomAIController>(CustomAIController.AIFighters);
		var locked = new Dictionary<CustomAIController, Transform>();
		var health = new Dictionary<Destructable, float>();
		foreach (CustomAIController ai in fighters)
		{
			CustomAIController fighter = ai;
			Destructable body = ai.GetComponent<Destructable>();
			health[body] = body.health;
			body.onDestroy += () => Say(fighter.name + " is shot down");
			ai.GetComponentInChildren<Weapon>().onFire += () => Shot(fighter);
		}
		string progress = "";
		// At 0.02 s a frame this allows up to 180 s of game time; currentGoal reaching 1 means the
		// only goal is complete.
		for (int frame = 0; frame < 9000 && LevelGoalManager.goalManager.currentGoal < 1; frame++)
		{
			EngineHost.Step();
			foreach (CustomAIController ai in fighters)
			{
				if (ai == null) continue;
				Transform target = ai.targetting.lockedTarget;
				Transform before;
				locked.TryGetValue(ai, out before);
				if (target != before && target != null) Say(ai.name + " (" + ai.currentState + ") locks " + target.name);
				locked[ai] = target;
				Destructable body = ai.GetComponent<Destructable>();
				// Each frame is compared with the health stored last frame, so each drop is
				// reported once.
				if (body.health < health[body]) Say(ai.name + " is hit, health " + body.health);
				health[body] = body.health;
			}
			if (goal.GoalProgress() != progress) Say("goal: " + (progress = goal.GoalProgress()));
		}
		bool done = LevelGoalManager.goalManager.currentGoal >= 1;
		Say(done ? "mission complete: goal \"" + goal.goalName + "\" done" : "mission not complete");
		Console.WriteLine("shots fired: " + shots);
		return done ? 0 : 1;
	}

	static int shots;

	static void Shot(CustomAIController fighter)
	{
		// Because of the post-increment, the old counts 0, 10, 20 print, which shows shots 1, 11,
		// 21 and so on.
		if (shots++ % 10 == 0) Say(fighter.name + " fires (shot " + shots + ")");
	}

	static void Say(string what)
	{
		Console.WriteLine("[" + Time.time.ToString("F2") + "s] " + what);
	}
}
