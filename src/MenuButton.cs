using UnityEngine;

/// <summary>
/// A button on the menu layer, a circle of radius in menu units around its position. MenuManager
/// feeds it the touches each frame.
/// </summary>
public class MenuButton : BaseBehaviour
{
	public float radius = 1f;
	public MenuAnimate[] clickAnimations;

	public bool Contains(Vector3 point)
	{
		Vector3 dif = point - myTransform.position;
		dif.z = 0f;
		return dif.sqrMagnitude <= radius * radius;
	}

	public virtual void ClickOn(Touch t)
	{
		MenuAnimate.PlayAll(clickAnimations);
	}

	public virtual bool HoverOver(Vector3 mousePos, Touch t)
	{
		return Contains(mousePos);
	}

	/// <summary>
	/// Called on every button after the frame's touches; a plain button keeps no touch state, so
	/// only buttons that do (FireButton, JoyStick) act here.
	/// </summary>
	public virtual void AfterChecks()
	{
	}

	/// <summary>
	/// Called when no touch is down; like AfterChecks, only buttons with touch state act here.
	/// </summary>
	public virtual void NoTouch()
	{
	}

	public void ButtonStart()
	{
		MenuManager.menu.AddButton(this);
	}

	void Start()
	{
		ButtonStart();
	}
}
