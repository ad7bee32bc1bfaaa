/*
 * Scene tests for small gameplay behaviours and service wrappers: each test builds objects inside
 * EngineHost.LoadScene, advances frames with EngineHost.Step, then checks what the behaviours left
 * behind. The cases cover the end screen's typed text, explosion force and debris, a batch of
 * one-job components, sun-tinted fog, icons hidden by saved flags, ads with reward callbacks, and
 * the analytics session's lifetime. Static state such as Time.timeScale, RenderSettings,
 * PlayerPrefs and the analytics SDK's fields is set or read directly rather than through scene
 * objects.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;

public class EffectsAndServicesTests : SceneTest
{
	[Fact]
	public void TheEndScreenTypesItsTextAtTheCharacterDelayAndStopsTheTypingSound()
	{
		EndGame end = null;
		EngineHost.LoadScene(() =>
		{
			end = Mission.Make("end", Vector3.zero).AddComponent<EndGame>();
			end.briefingText = end.gameObject.AddComponent<TextMesh>();
			end.typingSource = end.gameObject.AddComponent<AudioSource>();
			end.buildString = "THE END";
			end.characterDelay = 0.1f;
		});
		// With timeScale at 0 the text is still expected to advance, so the typing must run on
		// time that ignores the time scale.
		Time.timeScale = 0f;
		end.typingSource.Play();
		// Part-way through, only a prefix is shown and the typing sound still plays; once the
		// whole string is out, the sound has been stopped.
		EngineHost.Step(8);
		Assert.Equal("TH", end.briefingText.text);
		Assert.True(end.typingSource.isPlaying);
		EngineHost.Step(30);
		Assert.Equal("THE END", end.briefingText.text);
		Assert.False(end.typingSource.isPlaying);
	}

	[Fact]
	public void ExplosionsPushBodiesInTheirRadiusAndThrowTheirPieces()
	{
		Rigidbody near = null, far = null;
		EngineHost.LoadScene(() =>
		{
			// near sits 5 units from the blast, inside its Radius of 10; far sits 50 units away,
			// outside it, and must stay at rest.
			near = Mission.Make("near", new Vector3(0f, 0f, 5f)).AddComponent<Rigidbody>();
			near.gameObject.AddComponent<SphereCollider>();
			far = Mission.Make("far", new Vector3(0f, 0f, 50f)).AddComponent<Rigidbody>();
			far.gameObject.AddComponent<SphereCollider>();
			Explosion blast = Mission.Make("blast", Vector3.zero).AddComponent<Explosion>();
			blast.Force = 1000;
			blast.Radius = 10;
			GameObject piece = EngineHost.Prefab("piece");
			piece.AddComponent<Rigidbody>();
			ExplosionObject shards = Mission.Make("shards", Vector3.zero).AddComponent<ExplosionObject>();
			shards.Prefab = piece;
			shards.Num = 3;
			shards.Force = new Vector3(100f, 100f, 100f);
		});
		EngineHost.Step();
		// The blast is at the origin and near is on +z, so a push away from the blast shows as a
		// positive z velocity.
		Assert.True(near.velocity.z > 0f);
		Assert.Equal(Vector3.zero, far.velocity);
		// ExplosionObject spawns Num copies of its prefab, which carry Unity's "(Clone)" name
		// suffix.
		Assert.Equal(3, System.Array.FindAll(Object.FindObjectsOfType<Rigidbody>(), r => r.name == "piece(Clone)").Length);
		Assert.Equal(20f, GameObject.FindObjectsOfType<Rigidbody>()[2].transform.localScale.x);
		EngineHost.Step(100);
		// After 100 more frames only near and far remain, so the three thrown pieces are expected
		// to have been destroyed.
		Assert.Equal(2, Object.FindObjectsOfType<Rigidbody>().Length);
	}

	[Fact]
	public void SmallBehavioursDoWhatTheirCodeSays()
	{
		Light flash = null;
		GameObject shortLived = null;
		Transform wheel = null, follower = null, target = null, matcher = null, mover = null;
		Terrain terrain = null;
		Material lines = new Material();
		// Each object below carries one behaviour, and each assertion after the 25 frames checks
		// one of them; both key presses happen before any frame runs.
		EngineHost.LoadScene(() =>
		{
			flash = Mission.Make("flash", Vector3.zero).AddComponent<FlashLight>().light;
			shortLived = Mission.Make("dead", Vector3.zero);
			shortLived.AddComponent<DeadTime>().LifeTime = 0.5f;
			wheel = Mission.Make("wheel", Vector3.zero).transform;
			wheel.gameObject.AddComponent<Wheel>().Axis = new Vector3(0f, 90f, 0f);
			target = Mission.Make("target", new Vector3(0f, 50f, 0f)).transform;
			target.rotation = Quaternion.Euler(0f, 90f, 30f);
			SmoothFollow follow = Mission.Make("camera", Vector3.zero).AddComponent<SmoothFollow>();
			follow.target = target;
			// High damping values are set so the follower can be expected at its resting point
			// within 25 frames.
			follow.heightDamping = follow.rotationDamping = 100f;
			follower = follow.transform;
			matcher = Mission.Make("horizon", Vector3.zero).transform;
			matcher.gameObject.AddComponent<MatchRotation>().target = target;
			MeshRenderer strip = Mission.Make("lines", Vector3.zero).AddComponent<MeshRenderer>();
			strip.sharedMaterial = lines;
			strip.gameObject.AddComponent<ScrollingLines>().target = target;
			terrain = Mission.Make("terrain", Vector3.zero).AddComponent<Terrain>();
			terrain.gameObject.AddComponent<TerrainAdjuster>().terrain = terrain;
			mover = Mission.Make("mover", Vector3.zero).transform;
			mover.gameObject.AddComponent<BasicController>();
			Mission.Make("quit", Vector3.zero).AddComponent<QuitKey>().quitKey = KeyCode.Escape;
		});
		EngineHost.PressKey(KeyCode.A);
		EngineHost.PressKey(KeyCode.Escape);
		EngineHost.Step(25);
		Assert.Equal(0f, flash.intensity, 3);
		Assert.True(shortLived == null);
		Assert.Equal(45f, wheel.eulerAngles.y, 2);
		// The target at (0, 50, 0) with a yaw of 90 faces +x (the 30-degree roll leaves its
		// forward unchanged), so (-10, 55, 0) is 10 units behind it and 5 above.
		Near(new Vector3(-10f, 55f, 0f), follower.position);
		// 330 degrees is -30, the target's 30-degree roll with its sign flipped.
		Assert.Equal(330f, matcher.eulerAngles.z, 2);
		Assert.Equal(-0.5f, lines.mainTextureOffset.y);
		Assert.Equal(2000f, terrain.detailObjectDistance);
		Near(new Vector3(25f, 0f, 0f), mover.position);
		// Escape is both the pressed key and QuitKey's configured quitKey.
		Assert.True(Application.quitRequested);
	}

	[Fact]
	public void TheSunTintsTheFogAsTheViewTurnsTowardIt()
	{
		FlightView view = null;
		EngineHost.LoadScene(() =>
		{
			RenderSettings.fogColor = new Color(0f, 0f, 0f);
			Light sun = Mission.Make("sun", Vector3.zero).AddComponent<Light>();
			// The light points along -z, so the sun lies toward +z; the camera below turns 15
			// degrees away from +z, half the 30-degree sunLightAngle.
			sun.transform.rotation = Quaternion.LookRotation(-Vector3.forward);
			view = Mission.Make("view", Vector3.zero).AddComponent<FlightView>();
			Mission.Make("camera", Vector3.zero, view.transform).AddComponent<Camera>().transform.rotation = Quaternion.Euler(0f, 15f, 0f);
			SunFog fog = Mission.Make("fog", Vector3.zero).AddComponent<SunFog>();
			fog.sunLight = sun;
			fog.sunLightAngle = 30f;
		});
		EngineHost.Step();
		// From a black fog colour, the red channel is expected to reach 0.5 at that angle.
		Assert.Equal(0.5f, RenderSettings.fogColor.r, 3);
	}

	[Fact]
	public void IconsHideWhenTheirSavedFlagIsOne()
	{
		// The rate flag is saved before the scene loads, so RateGameIcon sees it on its first
		// frame; the more flag is saved only later.
		PlayerPrefs.SetInt("rate_game_icon", 1);
		GameObject more = null, rate = null;
		EngineHost.LoadScene(() =>
		{
			more = Mission.Make("more", Vector3.zero);
			more.AddComponent<MoreGameIcon>();
			rate = Mission.Make("rate", Vector3.zero);
			rate.AddComponent<RateGameIcon>();
		});
		EngineHost.Step();
		Assert.True(more.activeSelf);
		Assert.False(rate.activeSelf);
		PlayerPrefs.SetInt("more_game_icon", 1);
		// The static shouldUpdate flag is raised together with the new pref before MoreGameIcon is
		// expected to hide.
		MoreGameIcon.shouldUpdate = true;
		EngineHost.Step();
		Assert.False(more.activeSelf);
	}

	[Fact]
	public void AdsShowOnlyWhenReadyAndTheRewardCallbackTellsWhatTheViewerDid()
	{
		OpUnityAds ads = new GameObject().AddComponent<OpUnityAds>();
		EngineHost.Step();
		var results = new List<string>();
		OpUnityAds.OpUnityAdsCallback record = (ok, msg) => results.Add(ok + " " + msg);
		// While nothing is ready both calls return false, and the callback is not called: results
		// ends with exactly the two entries from the ready ads below.
		Assert.False(ads.ShowVideoAd());
		Assert.False(ads.ShowRewardVideo(record));
		Advertisement.MakeReadyForTest("rewardedVideo", ShowResult.Finished);
		Assert.True(ads.ShowRewardVideo(record));
		Advertisement.MakeReadyForTest("rewardedVideo", ShowResult.Skipped);
		Assert.True(ads.ShowRewardVideo(record));
		// The callback's bool is true only for a Finished view, and the message carries the
		// ShowResult name.
		Assert.Equal(new[] { "True Finished", "False Skipped" }, results);
	}

	[Fact]
	public void TheFirstAnalyticsInstancePersistsAndRunsTheSessionALaterCopyTouchesNone()
	{
		TalkingDataScript first = null, copy = null;
		EngineHost.LoadScene(() =>
		{
			first = Mission.Make("analytics", Vector3.zero).AddComponent<TalkingDataScript>();
			first.productId = "flight-1";
		});
		EngineHost.Step();
		// The first instance starts the session with its productId and the fixed channel "Google",
		// and sets the account id to the device id.
		Assert.True(TalkingDataGA.sessionRunning);
		Assert.Equal(new[] { "flight-1", "Google" }, new[] { TalkingDataGA.sessionAppId, TalkingDataGA.sessionChannel });
		Assert.Equal(TalkingDataGA.GetDeviceId(), TDGAAccount.accountId);
		// A second instance arrives in a new scene, then a level loads: the copy is expected gone,
		// the first kept alive, and the session still running.
		EngineHost.LoadScene(() => copy = Mission.Make("analytics copy", Vector3.zero).AddComponent<TalkingDataScript>());
		Application.LoadLevel("next");
		EngineHost.Step();
		Assert.True(copy == null);
		Assert.True(first != null);
		Assert.True(TalkingDataGA.sessionRunning);
		// Destroying the surviving instance is what ends the session.
		Object.Destroy(first.gameObject);
		EngineHost.Step();
		Assert.False(TalkingDataGA.sessionRunning);
	}
}
