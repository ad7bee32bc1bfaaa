/*
 * Drives the player plane through simulated touches, the gyro and on-screen controls: sticks, the
 * fire button, the view button, push-back zones and the solid-detect sphere. Fly loads a scene
 * with teams and the player at height 100, runs any extra setup inside the same load, then steps
 * one frame; stick, turnStick and gui come from the SceneTest base. Touch replaces Input.touches
 * whole, so a touch lasts until the next Touch or until the array is emptied.
 */
using UnityEngine;
using Xunit;

public class PlayerTests : SceneTest
{
	FlightSystem plane;

	/// <summary>
	/// more runs inside the LoadScene callback, so the objects it makes exist before the first Step
	/// and can already use plane.
	/// </summary>
	void Fly(System.Action more = null)
	{
		EngineHost.LoadScene(() =>
		{
			Mission.Teams();
			plane = Player(new Vector3(0f, 100f, 0f));
			if (more != null) more();
		});
		EngineHost.Step();
	}

	/// <summary>A touch held on the menu layer at a world point of the menu camera's view.</summary>
	static void Touch(params Vector3[] worldPoints)
	{
		Camera cam = MenuManager.menu.menuCamera;
		Input.touches = new Touch[worldPoints.Length];
		for (int i = 0; i < worldPoints.Length; i++)
		{
			// Each point gets its own fingerId and the Moved phase, so the controls see fingers
			// being held rather than new presses or releases.
			Input.touches[i] = new Touch { fingerId = i, position = cam.WorldToScreenPoint(worldPoints[i]), phase = TouchPhase.Moved };
		}
	}

	[Fact]
	public void TheLeftStickPitchesAndRollsAndTheRightStickTurnsThePlane()
	{
		Fly();
		Touch(stick.transform.position + new Vector3(0f, 0.5f, 0f));
		EngineHost.Step(25);
		Assert.True(stick.onJoystick);
		Assert.True(plane.transform.forward.y < -0.3f, "nose down: " + plane.transform.forward);
		// Two units right of the stick must read as full right (1, 0), and the turn stick's (0.6,
		// 0.6) offset must give only its horizontal 0.6.
		Touch(stick.transform.position + new Vector3(2f, 0f, 0f), turnStick.transform.position + new Vector3(0.6f, 0.6f, 0f));
		Quaternion before = plane.transform.rotation;
		EngineHost.Step(10);
		Near(new Vector2(1f, 0f), stick.GetJoystickInput());
		Near(new Vector2(0.6f, 0f), turnStick.GetJoystickInput());
		Assert.True(Quaternion.Angle(before, plane.transform.rotation) > 10f);
		// An empty touch array releases both sticks, so after one frame the stick must report no
		// contact and zero input.
		Input.touches = new Touch[0];
		EngineHost.Step();
		Assert.False(stick.onJoystick);
		Near(Vector2.zero, stick.GetJoystickInput());
		// The second load detaches the player view from the plane, to show that the stick still
		// pitches the plane without it.
		Fly(() => gui.playerView.transform.parent = null);
		Touch(stick.transform.position + new Vector3(0f, 0.5f, 0f));
		EngineHost.Step(25);
		Assert.True(plane.transform.forward.y < -0.3f, "no view on the plane, nose down: " + plane.transform.forward);
	}

	[Fact]
	public void TheGyroTurnsThePlaneFromTheDevicesTilt()
	{
		Fly();
		PlayerFlightInput input = plane.GetComponent<PlayerFlightInput>();
		input.useGyro = true;
		input.accelerationSensitivity = 1f;
		// A sideways tilt of 0.5 must turn the plane right while its forward direction keeps zero
		// height.
		Input.acceleration = new Vector3(0.5f, -0.3f, 0f);
		EngineHost.Step(25);
		Assert.True(plane.transform.forward.x > 0.3f, "turned right: " + plane.transform.forward);
		Assert.Equal(0f, plane.transform.forward.y, 3);
	}

	[Fact]
	public void TheFireButtonFiresOncePerPressWithClickEachFrameWithoutAndNotWhileTheStickIsHeld()
	{
		FireButton button = null;
		Fly(() =>
		{
			button = Mission.Make("fire", new Vector3(5f, 2f, 0f)).AddComponent<FireButton>();
			button.click = true;
			// The stick is the button's preventor, so a finger on it blocks firing; a finger on
			// turnStick does not.
			button.preventor = stick;
		});
		int shots = 0;
		plane.GetComponentInChildren<Weapon>().onFire += () => shots++;
		Touch(button.transform.position);
		// With click on, five frames of one held press give one shot; after a release, a press
		// together with turnStick gives the second.
		EngineHost.Step(5);
		Assert.Equal(1, shots);
		Input.touches = new Touch[0];
		EngineHost.Step();
		Touch(button.transform.position, turnStick.transform.position);
		EngineHost.Step(5);
		Assert.Equal(2, shots);
		button.click = false;
		Touch(button.transform.position);
		// With click off the button fires every frame, so five frames add five shots for 7; the
		// next five frames, with the stick held, add none.
		EngineHost.Step(5);
		Assert.Equal(7, shots);
		Touch(stick.transform.position, button.transform.position);
		EngineHost.Step(5);
		Assert.Equal(7, shots);
	}

	[Fact]
	public void TheViewSwitchesCamerasFromItsButtonAndFollowsThePlane()
	{
		ChangeViewButton button = null;
		Fly(() => button = Mission.Make("view button", new Vector3(0f, 4f, 0f)).AddComponent<ChangeViewButton>());
		FlightView view = gui.playerView;
		Assert.Null(view.transform.parent);
		Camera first = view.GetActiveCamera();
		Touch(button.transform.position);
		EngineHost.Step();
		// The press is held for one frame and then ended, and the camera switch is checked after
		// the Ended frame; the first camera must then be off.
		Input.touches[0].phase = TouchPhase.Ended;
		EngineHost.Step();
		Assert.NotSame(first, view.GetActiveCamera());
		Assert.False(first.enabled);
		EngineHost.Step(50);
		Assert.True(plane.transform.position.z > 30f);
		// After 50 frames the plane is past z 30, and the view sits 5 above and 20 behind it.
		Near(plane.transform.position + new Vector3(0f, 5f, -20f), view.transform.position);
	}

	[Fact]
	public void APushBackZoneTurnsAPlaneOfItsTagAndBlocksInputUntilItLeaves()
	{
		Fly(() =>
		{
			plane.gameObject.AddComponent<SphereCollider>().radius = 5f;
			// The second zone overlaps the first, which already steers the plane.
			for (int i = 0; i < 2; i++)
			{
				GameObject zone = Mission.Make("edge", new Vector3(0f, 100f, 0f));
				zone.transform.rotation = Quaternion.LookRotation(-Vector3.forward);
				zone.AddComponent<SphereCollider>().isTrigger = true;
				zone.GetComponent<SphereCollider>().radius = 200f;
				PushBackZone push = zone.AddComponent<PushBackZone>();
				push.pushTag = "Blue";
				push.pushRotate = 1f;
			}
		});
		// Both zones face −z and cover the plane. After 150 frames the plane must face back with
		// input blocked; moving it to z 1000, outside both zones, must unblock input on the next
		// frame.
		EngineHost.Step(150);
		Assert.True(plane.preventInput);
		Assert.True(plane.transform.forward.z < -0.9f, "turned back: " + plane.transform.forward);
		plane.transform.position = new Vector3(0f, 100f, 1000f);
		EngineHost.Step();
		Assert.False(plane.preventInput);
	}

	[Fact]
	public void TheSolidDetectSphereFollowsItsPlaneAndPushesItOffWhatItHits()
	{
		SolidDetectSphere sphere = null;
		Fly(() =>
		{
			GameObject probe = Mission.Make("probe", new Vector3(0f, 100f, 0f), plane.transform);
			probe.AddComponent<SphereCollider>().radius = 5f;
			sphere = probe.AddComponent<SolidDetectSphere>();
			sphere.flight = plane;
			sphere.pushAwayStrength = 30f;
			Mission.Make("hill", new Vector3(0f, 94f, 30f)).AddComponent<SphereCollider>().radius = 4f;
		});
		// The probe was made as a child of the plane, so a null parent here means the sphere
		// detached itself during loading.
		Assert.Null(sphere.transform.parent);
		float climb = 0f;
		for (int i = 0; i < 40; i++)
		{
			EngineHost.Step();
			// Keeps the highest upward velocity over 40 frames; the hill below and ahead, at y 94
			// and z 30, must push it above 10.
			climb = Mathf.Max(climb, plane.rigidbody.velocity.y);
		}
		Assert.True((sphere.transform.position - plane.transform.position).magnitude < 3f);
		Assert.True(climb > 10f, "pushed up by " + climb);
	}
}
