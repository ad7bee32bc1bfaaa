using UnityEngine;

/// <summary>
/// On-screen stick: a touch that lands on it holds it until released, and the input is the touch's
/// offset from its centre over its radius, clamped to 1. lockY keeps y at 0. Released, it gives
/// zero.
/// </summary>
public class JoyStick : MenuButton
{
	public bool lockY;
	[HideInInspector]
	public bool onJoystick;

	protected Vector2 input;
	protected bool heldThisFrame;
	protected int holdingFinger;

	public override bool HoverOver(Vector3 mousePos, Touch t)
	{
		bool b = base.HoverOver(mousePos, t);
		if (b || (onJoystick && t.fingerId == holdingFinger))
		{
			holdingFinger = t.fingerId;
			heldThisFrame = true;
			onJoystick = true;
			input = (mousePos - myTransform.position) / radius;
			if (lockY)
			{
				input.y = 0f;
			}
			if (input.sqrMagnitude > 1f)
			{
				input = input.normalized;
			}
		}
		return b;
	}

	public override void AfterChecks()
	{
		if (!heldThisFrame)
		{
			NoTouch();
		}
		heldThisFrame = false;
	}

	public override void NoTouch()
	{
		onJoystick = false;
		input = Vector2.zero;
	}

	public Vector2 GetJoystickInput()
	{
		return input;
	}
}
