/*
 * Tests of the player's HUD: Radar builds a scene with a stationary player plane whose
 * PlayerGUITargets has fixed ranges, textures and sizes, lets a test add contacts, then runs two
 * frames. Checks then count or inspect the GUI draws EngineHost records, by texture, colour,
 * rectangle, rotation or text, alongside the weapon system's locked target.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class HudTests : SceneTest
{
	readonly Texture2D reticle = new Texture2D(8, 8), pointer = new Texture2D(8, 8), lockMark = new Texture2D(8, 8), lead = new Texture2D(8, 8);
	FlightSystem plane;
	PlayerGUITargets radar;

	Transform Contact(string tag, Vector3 at)
	{
		GameObject contact = Mission.Make(tag + " contact", at);
		contact.tag = tag;
		contact.AddComponent<AddToTeam>();
		return contact.transform;
	}

	void Radar(System.Action more)
	{
		EngineHost.LoadScene(() =>
		{
			Mission.Teams().teams[0].radarDistMult = 2f;
			plane = Player(Vector3.zero);
			plane.speed = 0f;
			radar = plane.GetComponent<PlayerGUITargets>();
			radar.targetDistance = 400f;
			radar.lockingDistance = 350f;
			radar.recticleTexture = reticle;
			radar.pointerTexture = pointer;
			radar.lockTexture = lockMark;
			radar.leadTargetTexture = lead;
			radar.recticleSize = radar.pointerSize = radar.lockSize = radar.leadTargetSize = 0.05f;
			more();
		});
		EngineHost.Step(2);
	}

	/// <summary>
	/// Counts the recorded GUI draws that used the given texture, so each check reads how many of
	/// one mark were drawn that frame.
	/// </summary>
	int Drawn(Texture texture) { return EngineHost.guiDraws.Count(d => d.texture == texture); }

	[Fact]
	public void TargetsInRadarRangeGetReticlesInTheirTeamColourAndTheNearestEnemyOnScreenIsLocked()
	{
		Transform far = null, near = null, friend = null;
		Radar(() =>
		{
			// near (300) and far (340) are inside lockingDistance 350; the unnamed Red contact at
			// 450 is past targetDistance 400; the Blue friend at 700 is further still.
			near = Contact("Red", new Vector3(-20f, 0f, 300f));
			far = Contact("Red", new Vector3(20f, 0f, 340f));
			friend = Contact("Blue", new Vector3(0f, 30f, 700f));
			Contact("Red", new Vector3(0f, 0f, 450f));
		});
		// Three of the four contacts get a reticle, one drawn pure blue, and the nearest enemy
		// ahead, near, is locked with one lock mark and one lead mark.
		Assert.Equal(3, Drawn(reticle));
		Assert.Contains(EngineHost.guiDraws, d => d.texture == reticle && d.color == new Color(0f, 0f, 1f));
		Assert.Same(near, plane.weaponSystem.lockedTarget);
		Assert.Equal(1, Drawn(lockMark));
		Assert.Equal(1, Drawn(lead));

		// Moving near behind the plane takes it off screen: that frame it gets an off-screen
		// pointer and no lock mark, and on the next frame the lock passes to far.
		near.position = new Vector3(0f, 0f, -300f);
		EngineHost.Step();
		Assert.Equal(1, Drawn(pointer));
		Assert.Equal(0, Drawn(lockMark));
		EngineHost.Step();
		Assert.Same(far, plane.weaponSystem.lockedTarget);
		// A deactivated target is expected to lose its lock mark within two frames.
		far.gameObject.SetActive(false);
		EngineHost.Step(2);
		Assert.Equal(0, Drawn(lockMark));
	}

	[Fact]
	public void TheCockpitIndicatorDrawsCrosshairHorizonSpeedAndEnemyMarks()
	{
		ModernIndicator indicator = null;
		Texture2D crosshair = new Texture2D(32, 32), horizon = new Texture2D(64, 4), enemyMark = new Texture2D(8, 8);
		Radar(() =>
		{
			indicator = plane.gameObject.AddComponent<ModernIndicator>();
			indicator.Crosshair_in = crosshair;
			indicator.HlineTexture = horizon;
			indicator.NavEnemyTexture = enemyMark;
			Contact("Red", new Vector3(0f, 0f, 300f));
			Contact("Red", new Vector3(0f, 0f, -300f));
			Contact("Blue", new Vector3(0f, 0f, 200f));
		});
		plane.rigidbody.velocity = new Vector3(0f, 0f, 42f);
		// Both the transform and mainRot get the 30-degree roll; the speed text is expected to be
		// the velocity magnitude, 42, as ToString formats it.
		plane.transform.rotation = plane.mainRot = Quaternion.Euler(0f, 0f, 30f);
		EngineHost.Step();
		GUIDraw cross = EngineHost.guiDraws.Single(d => d.texture == crosshair);
		Assert.Equal(624f, cross.rect.x);
		// The horizon line is drawn rotated by the plane's roll, eulerAngles.z.
		Assert.Equal(plane.transform.eulerAngles.z, EngineHost.guiDraws.Single(d => d.texture == horizon).matrix.angle, 2);
		Assert.True(plane.transform.eulerAngles.z > 20f);
		// Of two Red contacts, one ahead and one behind, only one enemy mark is drawn, and the
		// Blue contact gets none.
		Assert.Equal(1, Drawn(enemyMark));
		Assert.Equal(plane.rigidbody.velocity.magnitude.ToString(), EngineHost.guiDraws.Single(d => d.text != null).text);
	}

	[Fact]
	public void TheThirdPersonMarkerFollowsItsPlaneOnlyWhileItsCameraIsActive()
	{
		ThirdPersonIndicator marker = null;
		Radar(() =>
		{
			marker = Mission.Make("marker", Vector3.zero, plane.transform).AddComponent<ThirdPersonIndicator>();
			marker.view = gui.playerView;
			marker.useCam = gui.playerView.GetComponentsInChildren<Camera>()[1];
			marker.targetRenderer = Mission.Make("sprite", Vector3.zero).AddComponent<SpriteRenderer>();
		});
		// The marker's renderer stays off until SwitchCameras, and it is on after the next frame.
		Assert.False(marker.targetRenderer.enabled);
		gui.playerView.SwitchCameras();
		EngineHost.Step();
		Assert.True(marker.targetRenderer.enabled);
		Vector3 screen = marker.useCam.WorldToScreenPoint(plane.transform.position);
		MenuManager menu = MenuManager.menu;
		// The plane's screen point is scaled into the menu's left-right and bottom-top spans: at
		// half the screen width, x lands midway between menu.left and menu.right.
		Assert.Equal(menu.left + screen.x / Screen.width * (menu.right - menu.left), marker.targetRenderer.transform.localPosition.x, 3);
		Assert.Equal(menu.bottom + screen.y / Screen.height * (menu.top - menu.bottom), marker.targetRenderer.transform.localPosition.y, 3);
	}
}
