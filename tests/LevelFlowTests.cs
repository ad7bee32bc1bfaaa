/*
 * Scene tests for mission flow. Each test builds a scene inside EngineHost.LoadScene, advances
 * frames with EngineHost.Step, then checks text, active flags and signs. Locals are declared
 * before the build lambda so the assertions can reach what it created. A sign counts as played
 * while its sprite is set, so clearing the sprite lets a test watch for a second play.
 */
using UnityEngine;
using Xunit;

public class LevelFlowTests : SceneTest
{
	/// <summary>
	/// Builds the gate-reached sound, with the AudioSource added first on the same object as the
	/// GameSound.
	/// </summary>
	static GameSound Beep()
	{
		GameObject beep = EngineHost.Prefab("beep");
		beep.AddComponent<AudioSource>();
		return beep.AddComponent<GameSound>();
	}

	/// <summary>
	/// Goals run in list order, gates then drones, and the completion animations play only after
	/// the last goal is met.
	/// </summary>
	[Fact]
	public void GoalsRunInOrderShowTheirProgressAndTheLastCompletesTheMission()
	{
		LG_Waypoints gates = null;
		LG_Eliminate targets = null;
		TextMesh progress = null, middle = null;
		MA_Sprite complete = null;
		FlightSystem plane = null;
		EngineHost.LoadScene(() =>
		{
			Mission.Teams();
			Mission.Make("sounds", Vector3.zero).AddComponent<GameSounds>();
			plane = Player(Vector3.zero);
			// At zero speed the plane stays where the test writes its position.
			plane.speed = 0f;
			GameObject level = Mission.Make("goals", Vector3.zero);
			level.tag = "Blue";
			gates = level.AddComponent<LG_Waypoints>();
			gates.goalName = "Gates passed";
			gates.waypointName = "gate";
			gates.waypoints = new[] { Mission.Make("g1", new Vector3(0f, 0f, 100f)).transform, Mission.Make("g2", new Vector3(100f, 0f, 100f)).transform };
			gates.waypointRange = 10f;
			gates.activeScale = 2f;
			gates.rescaleSpeed = 1f;
			gates.waypointReached = Beep();
			targets = level.AddComponent<LG_Eliminate>();
			targets.eliminateName = "drones";
			// With disableBegin the drones start inactive, as the first checks expect, and are
			// enabled once their goal begins.
			targets.disableBegin = true;
			targets.eliminateThese = new[] { Mission.Make("d1", Vector3.one), Mission.Make("d2", Vector3.one) };
			LevelGoalGUI goalGUI = Mission.Make("goal gui", Vector3.zero).AddComponent<LevelGoalGUI>();
			goalGUI.topRightMessages = new[] { progress = goalGUI.gameObject.AddComponent<TextMesh>() };
			goalGUI.middleMessages = new[] { middle = Mission.Make("middle", Vector3.zero).AddComponent<TextMesh>() };
			goalGUI.showTime = 1f;
			LevelGoalManager manager = level.AddComponent<LevelGoalManager>();
			manager.goals = new LevelGoal[] { gates, targets };
			manager.goalGUI = goalGUI;
			manager.missionCompleteAnimations = Plays(complete = Sign("complete"));
		});
		EngineHost.Step(25);
		// Progress counts gates reached over the number of waypoints, so 0 of 2 before any gate.
		Assert.Equal("Reach next gate ( 0 / 2 )", progress.text);
		Assert.False(targets.eliminateThese[0].activeSelf);
		Assert.Equal(0.5f, gates.waypoints[1].localScale.x, 3);
		// A dot of 1 with -forward means the first gate, at z = 100, faces back along -z toward
		// the plane at the origin.
		Assert.Equal(1f, Vector3.Dot(gates.waypoints[0].forward, -Vector3.forward), 3);
		// The goal object is tagged Blue, so the active gate is expected among Blue's team
		// objects.
		Assert.Contains(gates.waypoints[0], TeamManager.GetMyTeam("Blue").teamObjects);

		// Placing the plane on the gate puts it well inside the 10-unit waypointRange, and the
		// reached gate is then switched off.
		plane.transform.position = gates.waypoints[0].position;
		EngineHost.Step();
		Assert.False(gates.waypoints[0].gameObject.activeSelf);
		plane.transform.position = gates.waypoints[1].position;
		EngineHost.Step(2);
		// Passing both gates shows the goal name in the middle messages and moves progress on to
		// the drones.
		Assert.Equal("Gates passed", middle.text);
		Assert.Equal("Eliminate drones ( 0 / 2 )", progress.text);
		Assert.True(targets.eliminateThese[0].activeSelf);

		// Destroying a drone counts as eliminating it: the count goes to 1 of 2 and the mission is
		// not yet complete.
		Object.Destroy(targets.eliminateThese[0]);
		EngineHost.Step(2);
		Assert.Equal("Eliminate drones ( 1 / 2 )", progress.text);
		Assert.False(Played(complete));
		Object.Destroy(targets.eliminateThese[1]);
		EngineHost.Step(60);
		Assert.True(Played(complete));
		Assert.Equal("", middle.text);
	}

	[Fact]
	public void ThePlayersDeathOrATargetInAFailZoneFailsTheMissionOnce()
	{
		MA_Sprite failed = null, zoneSign = null;
		Destructable player = null;
		Transform convoy = null;
		EngineHost.LoadScene(() =>
		{
			Mission.Teams();
			Mission.Make("control", Vector3.zero).AddComponent<LevelControl>().missionFailedAnimations = Plays(failed = Sign("failed"));
			player = Mission.Make("player", Vector3.zero).AddComponent<Destructable>();
			player.gameObject.AddComponent<PlayerDeath>();
			// The convoy starts 50 units from the zone at the origin, outside its range of 10, and
			// moving it to z = 5 brings it inside.
			convoy = Mission.Make("convoy", new Vector3(0f, 0f, 50f)).transform;
			FailWhenInRange zone = Mission.Make("zone", Vector3.zero).AddComponent<FailWhenInRange>();
			zone.target = convoy;
			zone.range = 10f;
			zone.onFail = Plays(zoneSign = Sign("zone sign"))[0];
		});
		EngineHost.Step();
		Assert.False(Played(failed));
		convoy.position = new Vector3(0f, 0f, 5f);
		EngineHost.Step();
		Assert.True(Played(failed));
		Assert.True(Played(zoneSign));
		Assert.False(convoy.gameObject.activeSelf);
		// Clearing the sprite resets the played marker, so the next check shows that the player's
		// later death does not play the failure again.
		failed.GetComponent<SpriteRenderer>().sprite = null;
		player.Hurt(1000f);
		EngineHost.Step();
		Assert.False(Played(failed));
	}

	[Fact]
	public void ThePauseButtonPausesAndResumes()
	{
		PauseButton pause = null;
		MA_Sprite paused = null;
		EngineHost.LoadScene(() =>
		{
			Menu();
			pause = Mission.Make("pause", new Vector3(3f, 3f, 0f)).AddComponent<PauseButton>();
			Mission.Make("control", Vector3.zero).AddComponent<LevelControl>().pauseAnimations = Plays(paused = Sign("paused"));
		});
		EngineHost.Step();
		Input.mousePosition = MenuManager.menu.menuCamera.WorldToScreenPoint(pause.transform.position);
		for (int click = 0; click < 2; click++)
		{
			// A click is a press in one step and a release in the next, and each click toggles
			// timeScale between 0 and 1.
			EngineHost.SetMouseButton(0, true);
			EngineHost.Step();
			EngineHost.SetMouseButton(0, false);
			EngineHost.Step();
			Assert.Equal(click == 0 ? 0f : 1f, Time.timeScale);
		}
		Assert.True(Played(paused));
	}

	[Fact]
	public void TheLevelSetterShowsTheCurrentLevelsSceneryAndTheLastLevelShowsTheEndGameSprite()
	{
		GameObject[] environments = null, levels = null;
		SpriteRenderer endButton = null;
		Sprite end = new Sprite();
		EngineHost.LoadScene(() =>
		{
			LevelManager manager = Mission.Make("levels", Vector3.zero).AddComponent<LevelManager>();
			manager.levels.Add(new LevelManager.level { environmentMode = 0 });
			manager.levels.Add(new LevelManager.level { environmentMode = 2 });
			manager.currentLevel = 1;
		});
		// The second scene depends on the LevelManager from the first, with currentLevel 1.
		EngineHost.LoadScene(() =>
		{
			environments = new[] { Mission.Make("day", Vector3.zero), Mission.Make("dusk", Vector3.zero), Mission.Make("night", Vector3.zero) };
			levels = new[] { Mission.Make("level 1", Vector3.zero), Mission.Make("level 2", Vector3.zero) };
			foreach (GameObject go in environments) go.SetActive(false);
			foreach (GameObject go in levels) go.SetActive(false);
			LevelSetter setter = Mission.Make("setter", Vector3.zero).AddComponent<LevelSetter>();
			setter.environments = environments;
			setter.levels = levels;
			endButton = Mission.Make("end", Vector3.zero).AddComponent<SpriteRenderer>();
			endButton.gameObject.AddComponent<EndGameButtonShower>().endGameSprite = end;
		});
		EngineHost.Step();
		// Level index 1 has environmentMode 2, so only the third environment and the second level
		// object are active; being the last of two levels, it also gets the end-game sprite.
		Assert.Equal(new[] { false, false, true }, System.Array.ConvertAll(environments, g => g.activeSelf));
		Assert.Equal(new[] { false, true }, System.Array.ConvertAll(levels, g => g.activeSelf));
		Assert.Same(end, endButton.sprite);
	}

	[Fact]
	public void ChangeEnvironmentSetsFogLightAndLightmaps()
	{
		Texture2D far = new Texture2D(4, 4);
		LightmapSettings.lightmaps = new[] { new LightmapData() };
		EngineHost.LoadScene(() =>
		{
			ChangeEnvironment change = Mission.Make("env", Vector3.zero).AddComponent<ChangeEnvironment>();
			change.fogDensity = 0.01f;
			change.fogColor = Color.white;
			change.lightmapArray = new[] { far };
		});
		// These are checked right after LoadScene with no Step, so the settings are applied while
		// the scene loads.
		Assert.Equal(0.01f, RenderSettings.fogDensity);
		Assert.Equal(Color.white, RenderSettings.fogColor);
		Assert.Same(far, LightmapSettings.lightmaps[0].lightmapFar);
	}
}
