/*
 * A menu button that, after the base click handling, tells the scene's FlightView to switch
 * cameras.
 */
using UnityEngine;

public class ChangeViewButton : MenuButton {

    public override void ClickOn(Touch t) {
        base.ClickOn(t);
        FindObjectOfType<FlightView>().SwitchCameras();
    }
}
