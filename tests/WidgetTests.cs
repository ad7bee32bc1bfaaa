/*
 * Unit tests that build small UI scenes and drive them: a keyboard is typed on and its backspace
 * held, a button is slid, pushed and locked, and an info bubble is shown and replaced. Each test
 * builds its objects inside EngineHost.LoadScene, then calls the component's methods and advances
 * with EngineHost.Step before checking text, sprites, positions and active flags. The keyboard
 * tests share one field that the Keys helper fills, so Keys must run first.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class WidgetTests : SceneTest
{
	/// <summary>
	/// Set by Keys; each keyboard test reads and drives it.
	/// </summary>
	Keyboard keyboard;

	/// <summary>
	/// Builds an 800 by 200 keyboard with an "a" key and a "shift" key, each having Text and
	/// Picture children, so that Label and the shift image lookup can find them by name.
	/// </summary>
	void Keys()
	{
		EngineHost.LoadScene(() =>
		{
			GameObject board = Mission.Make("keyboard", Vector3.zero);
			board.AddComponent<RectTransform>().sizeDelta = new Vector2(800f, 200f);
			keyboard = board.AddComponent<Keyboard>();
			keyboard.keyboard = board.transform;
			keyboard.inputField = Mission.Make("field", Vector3.zero).AddComponent<InputField>();
			keyboard.blocker = Mission.Make("blocker", Vector3.zero);
			foreach (string key in new[] { "a", "shift" })
			{
				GameObject button = Mission.Make(key, Vector3.zero, board.transform);
				Mission.Make("Text", Vector3.zero, button.transform).AddComponent<Text>().text = key;
				Mission.Make("Picture", Vector3.zero, button.transform).AddComponent<Image>();
			}
			Mission.Make("menu 2d", Vector3.zero).AddComponent<Menu2D>().keyboard = keyboard;
		});
		EngineHost.Step();
	}

	/// <summary>
	/// Finds the key's child by its object name and returns that key's Text label.
	/// </summary>
	Text Label(string key) { return keyboard.keyboard.Cast<Transform>().First(t => t.name == key).GetComponentInChildren<Text>(); }

	[Fact]
	public void KeysTypeByShiftBackspaceDeletesAndTheTextStopsAtFifteen()
	{
		Keys();
		keyboard.PrintSymbol("a");
		keyboard.ShiftPress();
		keyboard.PrintSymbol("b");
		// Shift stays on after "b" is typed: the label of "a" reads "A", and the later x presses
		// come out uppercase.
		Assert.Equal("aB", keyboard.inputField.text);
		Assert.Equal("A", Label("a").text);
		Assert.Equal(new Color32(45, 45, 45, 255), (Color32)keyboard.keyboard.Cast<Transform>().First(t => t.name == "shift").GetComponentsInChildren<Image>()[0].color);
		keyboard.PrintSymbol("backspace");
		Assert.Equal("a", keyboard.inputField.text);
		for (int i = 0; i < 20; i++) keyboard.PrintSymbol("x");
		// Twenty presses stop at fifteen characters: the "a" plus fourteen X's.
		Assert.Equal("aXXXXXXXXXXXXXX", keyboard.inputField.text);
	}

	[Fact]
	public void HoldingBackspaceRepeatsAfterHalfASecondAndTheKeyboardSlidesOnUnscaledTime()
	{
		Keys();
		// The static keyboardString is set and checked directly, not the input field.
		Keyboard.keyboardString = "abcdefghij";
		keyboard.BackspacePressUI(true);
		EngineHost.Step(20);
		// After 20 steps of holding backspace only one character is gone; the next 10 steps remove
		// two more, and 10 steps after release remove none.
		Assert.Equal("abcdefghi", Keyboard.keyboardString);
		EngineHost.Step(10);
		Assert.Equal("abcdefg", Keyboard.keyboardString);
		keyboard.BackspacePressUI(false);
		EngineHost.Step(10);
		Assert.Equal("abcdefg", Keyboard.keyboardString);

		// With time scale at zero, the slide can only finish if it runs on unscaled time.
		Time.timeScale = 0f;
		RectTransform rect = (RectTransform)keyboard.transform;
		keyboard.Hide();
		EngineHost.Step(20);
		Assert.Equal(-100f, rect.anchoredPosition.y);
		Assert.False(keyboard.gameObject.activeSelf);
		keyboard.Show();
		EngineHost.Step(20);
		Assert.Equal(100f, rect.anchoredPosition.y);
		Assert.True(keyboard.isVisible);
		Assert.False(keyboard.blocker.activeSelf);
	}

	[Fact]
	public void TheButtonSlidesInPushesAlongItsVectorAndLooksPressedOnlyWhenLocked()
	{
		Button2D button = null;
		Sprite normal = new Sprite(), pressed = new Sprite();
		EngineHost.LoadScene(() =>
		{
			GameObject go = Mission.Make("button", Vector3.zero);
			go.AddComponent<RectTransform>().anchoredPosition = new Vector2(10f, 0f);
			button = go.AddComponent<Button2D>();
			button.uiImage = go.AddComponent<Image>();
			button.normalSpr = normal;
			button.pressedSpr = pressed;
			GameObject vector = Mission.Make("vector", Vector3.zero, go.transform);
			vector.AddComponent<RectTransform>().anchoredPosition = new Vector2(10f, 50f);
			vector.AddComponent<Button2DVector>();
			button.vector = (RectTransform)vector.transform;
		});
		EngineHost.Step();
		RectTransform rect = (RectTransform)button.transform;
		button.Show();
		EngineHost.Step(15);
		// After Show and 15 steps the button is back at its starting position (10, 0).
		Near(new Vector2(10f, 0f), rect.anchoredPosition);
		button.PushNow(true);
		EngineHost.Step(100);
		// Pushing moves the button toward its vector child and ends at (10, 100).
		Near(new Vector2(10f, 100f), rect.anchoredPosition);
		button.SetState(true);
		// SetState alone leaves the sprite unset; only Locked(true) swaps in the pressed sprite at
		// full alpha, and Hide restores the normal sprite at 0.6 alpha.
		Assert.Null(button.uiImage.sprite);
		button.Locked(true);
		Assert.Same(pressed, button.uiImage.sprite);
		Assert.Equal(1f, button.uiImage.color.a);
		button.Hide();
		Assert.Same(normal, button.uiImage.sprite);
		Assert.Equal(0.6f, button.uiImage.color.a, 3);
	}

	[Fact]
	public void TheBubbleRisesFadesAndHidesAndShowsTheFirstPositiveCount()
	{
		BubbleInfoUGUI bubble = null;
		GameObject[] icons = null;
		EngineHost.LoadScene(() =>
		{
			bubble = Mission.Make("bubble", Vector3.zero).AddComponent<BubbleInfoUGUI>();
			bubble.m_Text = Mission.Make("text", Vector3.zero, bubble.transform).AddComponent<Text>();
			icons = new GameObject[3];
			for (int i = 0; i < 3; i++)
			{
				icons[i] = Mission.Make("icon", Vector3.zero, bubble.transform);
				icons[i].AddComponent<CanvasGroup>();
				icons[i].SetActive(false);
				Mission.Make("count", Vector3.zero, icons[i].transform).AddComponent<Text>();
			}
			bubble.m_TextAndIcons = icons;
		});
		// Called through the static method before any Step, yet the text lands on this bubble.
		BubbleInfoUGUI.s_ShowText("Saved");
		EngineHost.Step(25);
		Assert.Equal("Saved", bubble.m_Text.text);
		Assert.InRange(bubble.m_Text.transform.localPosition.y, 5f, 20f);
		Assert.InRange(bubble.m_Text.color.a, 0.4f, 0.6f);
		EngineHost.Step(30);
		Assert.False(bubble.m_Text.gameObject.activeSelf);
		// Only the first positive count is shown: index 1 shows "+5", while index 2 stays hidden
		// even though its count of 3 is positive.
		bubble.ShowTextAndIcon(new[] { 0, 5, 3 });
		Assert.True(icons[1].activeSelf);
		Assert.False(icons[2].activeSelf);
		Assert.Equal("+5", icons[1].GetComponentInChildren<Text>().text);
		Object.Destroy(bubble.gameObject);
		EngineHost.Step();
		// Once the old bubble is destroyed, the newly added one becomes the Instance.
		bubble = Mission.Make("bubble", Vector3.zero).AddComponent<BubbleInfoUGUI>();
		Assert.Same(bubble, BubbleInfoUGUI.Instance);
	}
}
