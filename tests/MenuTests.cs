/*
 * Tests for menu animations and buttons, each built on the menu layer from SceneTest. They start
 * animations either by simulated touches and clicks or by calling StartAnimating directly with a
 * done callback, step frames, and check transforms, alpha, active flags or the loaded scene.
 */
using UnityEngine;
using Xunit;

public class MenuTests : SceneTest
{
	[Fact]
	public void AClickOnAButtonPlaysItsAnimationsAfterTheirDelayOnUnscaledTime()
	{
		MA_Scaling grow = null;
		EngineHost.LoadScene(() =>
		{
			Menu();
			MenuButton button = Mission.Make("button", new Vector3(2f, 1f, 0f)).AddComponent<MenuButton>();
			grow = button.gameObject.AddComponent<MA_Scaling>();
			grow.openScale = new Vector3(2f, 2f, 2f);
			grow.scaleSpeed = 1f;
			grow.delay = 0.1f;
			button.clickAnimations = new[] { new MenuAnimate { animation = grow, index = 1, delay = 0.1f } };
		});
		// With timeScale at 0, the button animation can only progress on unscaled time.
		Time.timeScale = 0f;
		EngineHost.Step();
		// A touch ending half a unit right of the button's centre counts as a click on it.
		Input.touches = new[] { new Touch { position = MenuManager.menu.menuCamera.WorldToScreenPoint(new Vector3(2.5f, 1f, 0f)), phase = TouchPhase.Ended } };
		EngineHost.Step();
		Input.touches = new Touch[0];
		// The click delay and the scaling delay, each 0.1, hold the scale at 1 for these first
		// steps.
		EngineHost.Step(10);
		Assert.Equal(1f, grow.transform.localScale.x);
		EngineHost.Step(25);
		Assert.InRange(grow.transform.localScale.x, 1.1f, 1.9f);
		EngineHost.Step(90);
		Assert.Equal(2f, grow.transform.localScale.x);
	}

	/// <summary>
	/// Mode 0 fades to alpha 0, mode 1 to 1, and mode 2 to 0.75.
	/// </summary>
	[Theory]
	[InlineData(0, 0f)]
	[InlineData(1, 1f)]
	[InlineData(2, 0.75f)]
	public void AFadeReachesTheAlphaOfItsModeAndReportsDone(int mode, float alpha)
	{
		MA_Fade fade = null;
		EngineHost.LoadScene(() =>
		{
			Menu();
			fade = Mission.Make("panel", Vector3.zero).AddComponent<MA_Fade>();
			fade.gameObject.AddComponent<SpriteRenderer>();
			fade.fadeTime = 0.5f;
		});
		EngineHost.Step();
		bool done = false;
		fade.StartAnimating(mode, () => done = true, 0f);
		EngineHost.Step(30);
		Assert.True(done);
		Assert.Equal(alpha, Mathf.Clamp01(fade.GetComponent<SpriteRenderer>().color.a), 3);
	}

	[Fact]
	public void AGroupReportsDoneWhenAllItsMovesHaveArrived()
	{
		MA_Group group = null;
		MA_Moving slow = null, world = null;
		EngineHost.LoadScene(() =>
		{
			Menu();
			Transform point = Mission.Make("point", new Vector3(0f, 2f, 0f)).transform;
			MA_Moving fast = Mission.Make("fast", Vector3.zero).AddComponent<MA_Moving>();
			slow = Mission.Make("slow", Vector3.zero).AddComponent<MA_Moving>();
			// The world mover is a child of a panel at x = 10, with notLocal set and moveX off, so
			// it moves to world y = 2 but keeps x = 11.
			world = Mission.Make("world", new Vector3(11f, 0f, 0f), Mission.Make("panel", new Vector3(10f, 0f, 0f)).transform).AddComponent<MA_Moving>();
			fast.movePoints = slow.movePoints = world.movePoints = new[] { point };
			fast.moveSpeed = world.moveSpeed = 4f;
			slow.moveSpeed = 1f;
			world.notLocal = true;
			world.moveX = false;
			group = Mission.Make("group", Vector3.zero).AddComponent<MA_Group>();
			group.animateGroup = new[] { new MenuAnimate { animation = fast }, new MenuAnimate { animation = slow }, new MenuAnimate { animation = world } };
		});
		EngineHost.Step();
		bool done = false;
		group.StartAnimating(0, () => done = true, 0f);
		// The slow mover covers 2 units at speed 1, so the group is still running after 60 steps
		// and finishes within the next 45.
		EngineHost.Step(60);
		Assert.False(done);
		EngineHost.Step(45);
		Assert.True(done);
		Near(new Vector3(0f, 2f, 0f), slow.transform.position);
		Near(new Vector3(11f, 2f, 0f), world.transform.position);
	}

	[Fact]
	public void AlignedItemsStayOnTheirScreenEdge()
	{
		MenuAlign left = null, top = null;
		EngineHost.LoadScene(() =>
		{
			Menu();
			left = Mission.Make("left", new Vector3(1f, 1f, 0f)).AddComponent<MenuAlign>();
			top = Mission.Make("top", new Vector3(1f, 1f, 0f)).AddComponent<MenuAlign>();
			top.align = MenuAlignment.top;
		});
		Screen.width = 1000;
		Screen.height = 1000;
		EngineHost.Step(2);
		// On a 1000 by 1000 screen the left-aligned item moves to x = -5 and keeps its y, and the
		// top-aligned one moves to y = 5 and keeps its x.
		Near(new Vector3(-5f, 1f, 0f), left.transform.position);
		Near(new Vector3(1f, 5f, 0f), top.transform.position);
	}

	[Fact]
	public void TheExitButtonOpensTheQuitConfirmation()
	{
		Menu2D menu = null;
		ExtiBtn exit = null;
		EngineHost.LoadScene(() =>
		{
			Menu();
			menu = Mission.Make("menu 2d", Vector3.zero).AddComponent<Menu2D>();
			menu.quitConfirm = Mission.Make("quit?", Vector3.zero);
			menu.quitConfirm.SetActive(false);
			exit = Mission.Make("exit", Vector3.zero).AddComponent<ExtiBtn>();
		});
		// No Step is needed, because the exit animation opens the quit confirmation at once.
		exit.StartAnimating(0, null, 0f);
		Assert.True(menu.quitConfirm.activeSelf);
	}

	[Fact]
	public void ASceneAnimationLoadsItsSceneAndWhatWasKeptSurvives()
	{
		MA_Scene next = null;
		MusicManager music = null;
		GameObject level = null;
		EngineHost.LoadScene(() =>
		{
			Menu();
			next = Mission.Make("next", Vector3.zero).AddComponent<MA_Scene>();
			next.sceneName = "Level2";
			music = Mission.Make("music", Vector3.zero).AddComponent<MusicManager>();
			music.gameObject.AddComponent<AudioSource>();
			level = Mission.Make("level", Vector3.zero);
		});
		EngineHost.Step();
		next.StartAnimating(0, null, 0f);
		EngineHost.Step();
		Assert.Equal("Level2", Application.loadedLevelName);
		// Unity's overloaded equality makes destroyed objects compare equal to null, so the
		// scene's own objects are gone while the music manager survives the load.
		Assert.True(level == null);
		Assert.True(next == null);
		Assert.True(music != null);
	}
}
