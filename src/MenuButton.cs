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

	public virtual void AfterChecks()
	{
	}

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
