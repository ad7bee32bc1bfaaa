using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Every test starts from a cleared scene, with the game's static fields as at start-up.
/// </summary>
public abstract class SceneTest
{
	protected SceneTest()
	{
		EngineHost.ClearScene(typeof(TeamManager).Assembly);
	}

	protected static void Near(Vector3 expected, Vector3 actual)
	{
		Assert.True((expected - actual).magnitude < 0.01f, "expected " + expected + ", got " + actual);
	}

	/// <summary>The menu layer: an orthographic camera and the MenuManager.</summary>
	protected static MenuManager Menu()
	{
		GameObject menu = Mission.Make("menu", new Vector3(0f, 0f, -10f));
		menu.AddComponent<Camera>().orthographic = true;
		return menu.AddComponent<MenuManager>();
	}

	static readonly Sprite shown = new Sprite();

	/// <summary>An animation that shows a sprite when played, to see that something was played.</summary>
	protected static MA_Sprite Sign(string name)
	{
		MA_Sprite sign = Mission.Make(name, Vector3.zero).AddComponent<MA_Sprite>();
		sign.gameObject.AddComponent<SpriteRenderer>();
		sign.sprites = new[] { shown };
		return sign;
	}

	protected static bool Played(MA_Sprite sign) { return sign.GetComponent<SpriteRenderer>().sprite != null; }

	protected static MenuAnimate[] Plays(MenuAnimation animation) { return new[] { new MenuAnimate { animation = animation } }; }

	protected PlayerGUIManager gui;
	protected JoyStick stick, turnStick;

	/// <summary>The player's rig as a scene joins it: a menu layer with its camera and two sticks,
	/// the GUI manager, and a Blue plane with Plane_Player, a gun rack and its camera view. Call it
	/// inside EngineHost.LoadScene.</summary>
	protected FlightSystem Player(Vector3 at)
	{
		Menu();
		stick = Mission.Make("stick", new Vector3(-5f, -3f, 0f)).AddComponent<JoyStick>();
		turnStick = Mission.Make("turn stick", new Vector3(5f, -3f, 0f)).AddComponent<JoyStick>();
		turnStick.lockY = true;
		GameObject plane = Mission.Make("player", at);
		plane.tag = "Blue";
		plane.AddComponent<WeaponSystem>();
		plane.AddComponent<Plane_Player>();
		Weapon gun = Mission.Make("gun", at + new Vector3(0f, 0f, 10f), plane.transform).AddComponent<Weapon>();
		gun.firingData.projectilePrefab = Mission.ProjectilePrefab(1f, 100f, 1f);
		gun.firingData.projectileCount = 1;
		gun.ammoData.infiniteAmmo = true;
		PlayerFlightInput input = plane.GetComponent<PlayerFlightInput>();
		input.allowInput = true;
		input.joyStickSensitivity = input.joyStickSensitivityTWO = 1f;
		GameObject view = Mission.Make("view", at + new Vector3(0f, 5f, -20f), plane.transform);
		view.AddComponent<Camera>();
		Mission.Make("back view", at + new Vector3(0f, 5f, 20f), view.transform).AddComponent<Camera>().transform.rotation = Quaternion.LookRotation(-Vector3.forward);
		gui = Mission.Make("gui", Vector3.zero).AddComponent<PlayerGUIManager>();
		gui.playerFlight = plane.GetComponent<FlightSystem>();
		gui.playerView = view.AddComponent<FlightView>();
		return gui.playerFlight;
	}
}
