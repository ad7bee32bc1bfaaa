/*
 * Touch button that fires weapon weaponIndex while pressed. AfterChecks copies this frame's hover
 * into clicked, and NoTouch clears both flags on release.
 */
using UnityEngine;

public class FireButton : MenuButton {

    public int weaponIndex;
    public bool click;
    public JoyStick preventor; // so user can't accidentally fire with joystick

    protected bool clicked;
    protected PlayerFlightInput input;
    protected bool overThisFrame;


    public override void AfterChecks()
    {
        clicked = overThisFrame;
    }

    public override bool HoverOver(Vector3 mousePos, Touch t)
    {
        bool b = base.HoverOver(mousePos, t);
        if (b)
        {
            
            overThisFrame = true;
        }
        if (b)
        {
            if (preventor == null || !preventor.onJoystick)
            {
                // With click set, the first hovered frame fires and AfterChecks keeps clicked true
                // while the finger stays, so each press gives one shot. Without click, every
                // hovered frame fires.
                if (!click || !clicked)
                {
                    clicked = true;
                    input.flight.weaponSystem.FireWeapon(weaponIndex);
                }
                return b;
            }
        }
        // Also reached while the joystick preventor is active, so a blocked press is not
        // remembered.
        overThisFrame = false;
        return b;
    }

    public override void NoTouch()
    {
        clicked = false;
        overThisFrame = false;
    }

    void Start()
    {
        input = FindObjectOfType<PlayerFlightInput>();
        ButtonStart();
    }
}
