using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The menu layer: deltaTime is unscaled frame time, so menus animate while the game is paused;
/// left, right, top and bottom are the screen edges in the menu camera's world units. Each frame it
/// feeds the touches, or the mouse when there are none, to the registered MenuButtons.
/// </summary>
public class MenuManager : MonoBehaviour
{
	public Camera menuCamera;

	[HideInInspector]
	public float deltaTime;
	[HideInInspector]
	public float left;
	[HideInInspector]
	public float right;
	[HideInInspector]
	public float top;
	[HideInInspector]
	public float bottom;

	public static MenuManager menu;

	protected List<MenuButton> buttons = new List<MenuButton>();
	protected float lastRealtime;

	void Awake()
	{
		menu = this;
		if (menuCamera == null)
		{
			menuCamera = GetComponent<Camera>();
		}
		lastRealtime = Time.realtimeSinceStartup;
	}

	public void AddButton(MenuButton button)
	{
		if (!buttons.Contains(button))
		{
			buttons.Add(button);
		}
	}

	protected Touch[] CurrentTouches()
	{
		if (Input.touchCount > 0)
		{
			return Input.touches;
		}
		Touch mouse = new Touch();
		mouse.position = Input.mousePosition;
		if (Input.GetMouseButton(0))
		{
			mouse.phase = TouchPhase.Moved;
		}
		else if (Input.GetMouseButtonUp(0))
		{
			mouse.phase = TouchPhase.Ended;
		}
		else
		{
			return new Touch[0];
		}
		return new Touch[] { mouse };
	}

	protected void TouchUpdate()
	{
		buttons.RemoveAll(b => b == null);
		bool touchDown = false;
		// A button is given the frame's touches only until one hovers it, so a later touch
		// elsewhere does not undo that hover.
		List<MenuButton> hovered = new List<MenuButton>();
		foreach (Touch t in CurrentTouches())
		{
			Vector3 point = menuCamera.ScreenToWorldPoint(t.position);
			bool ended = t.phase == TouchPhase.Ended || t.phase == TouchPhase.Canceled;
			touchDown |= !ended;
			foreach (MenuButton button in buttons.ToArray())
			{
				if (!button.isActiveAndEnabled) continue;
				if (!ended)
				{
					if (!hovered.Contains(button) && button.HoverOver(point, t))
					{
						hovered.Add(button);
					}
				}
				else if (button.Contains(point))
				{
					button.ClickOn(t);
				}
			}
		}
		foreach (MenuButton button in buttons.ToArray())
		{
			if (!touchDown)
			{
				button.NoTouch();
			}
			button.AfterChecks();
		}
	}

	void Update()
	{
		deltaTime = Time.realtimeSinceStartup - lastRealtime;
		lastRealtime = Time.realtimeSinceStartup;

		Vector3 lowerLeft = menuCamera.ScreenToWorldPoint(Vector3.zero);
		Vector3 upperRight = menuCamera.ScreenToWorldPoint(new Vector3(Screen.width, Screen.height, 0f));
		left = lowerLeft.x;
		bottom = lowerLeft.y;
		right = upperRight.x;
		top = upperRight.y;

		TouchUpdate();
	}
}
