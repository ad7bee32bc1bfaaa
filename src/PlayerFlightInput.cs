/*
 * Feeds the player's input into the FlightSystem on the same object. Start finds the flight system
 * and a child FlightView, which it detaches from the aircraft, adds the aircraft to a team and
 * picks up the scene's joysticks. Each Update, while allowInput is set, steers from the device
 * tilt or from the two on-screen sticks. DesktopInput, the mouse and keyboard control, is not
 * called from Update.
 */
using UnityEngine;

[RequireComponent(typeof(FlightSystem))]
public class PlayerFlightInput : MonoBehaviour 
{
	public bool allowInput;
	public bool useGyro;
	public float accelerationSensitivity;
	public JoyStick joyStick;
	public JoyStick joyStickTWO;
	public float joyStickSensitivity;
	
	public float joyStickSensitivityTWO;
	
	[HideInInspector]
	public FlightSystem flight;
	protected FlightView  view;
	
	protected void DesktopInput()
	{
		Screen.lockCursor = true; 
		float   pitch = Input.GetAxis("Mouse Y") ;
		flight.AxisControl( new Vector2(Input.GetAxis("Mouse X"), pitch));
		flight.TurnControl(Input.GetAxis("Horizontal"));
		if(Input.GetMouseButton(0))
			flight.weaponSystem.FireWeapon(0, flight.rigidbody.velocity);
		if(Input.GetMouseButtonUp(1))
			flight.weaponSystem.FireWeapon(1, flight.rigidbody.velocity);
		if(Input.GetKeyDown(KeyCode.C) && view != null)
			view.SwitchCameras();
	}
	
	protected void InputStart()
	{
		flight = gameObject.GetComponent<FlightSystem>();
		view = gameObject.GetComponentInChildren<FlightView>();
		
		TeamManager.AddToTeam(transform);
		
		if (view != null) view.transform.parent = null;

		JoyStick[] joys = FindObjectsOfType<JoyStick>();
		
		for(int  i =0; i<joys.Length; i++)
		{
			// A stick with lockY clear becomes the main stick and one with lockY set becomes the
			// second; if several match, the last one found wins.
			if(!joys[i].lockY)
				joyStick = joys[i];
			else
				joyStickTWO = joys[i];
		}
		
	}
	
	protected void MobileInput()
	{
		if(useGyro)
		{
			Vector3 inputAcceleration = Input.acceleration;
			// Tilt y is shifted by 0.3 and halved before scaling, so holding the device at y =
			// −0.3 gives zero pitch.
			Vector2 accelInput = new Vector2(inputAcceleration.x, (inputAcceleration.y+0.3f)*0.5f) * accelerationSensitivity;
			
			flight.FixedX = false;
			flight.FixedY = false;
			flight.FixedZ = true;
				
			flight.AxisControl(accelInput);
			flight.TurnControl(accelInput.x);
		}
		else
		{
			flight.SimpleControl = true;
			
			Vector2 pitchRoll = joyStick.GetJoystickInput() * joyStickSensitivity;
			Vector2 pitchRollTWO = joyStickTWO.GetJoystickInput() * joyStickSensitivityTWO;
			
			// The second stick's vertical input is halved and replaces the main stick's pitch only
			// when it is larger; with main 0.2 and second 0.6 the pitch becomes 0.3.
			pitchRollTWO.y *= 0.5f;
			if(Mathf.Abs(pitchRoll.y) < Mathf.Abs(pitchRollTWO.y))
					pitchRoll.y = pitchRollTWO.y;
				
			flight.AxisControl(pitchRoll);
			flight.TurnControl(pitchRollTWO.x);
			
		}
	}
	
	protected void RuntimeInput()
	{
		if(allowInput)
		{
			MobileInput();
		}
	}
	
	void Start () 
	{
		InputStart();
	}
	
	void Update () 
	{
		RuntimeInput();
	}
}
