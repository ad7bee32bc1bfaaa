using UnityEngine;

/// <summary>
/// The plane's flight. mainRot is its orientation state. Each physics step it turns toward
/// PositionTarget on AutoPilot, or by the stored stick input otherwise, then flies forward at
/// speed * speedMult; the velocity eases toward that, so pushes from other code still act.
/// </summary>
[RequireComponent(typeof(Rigidbody))]
public class FlightSystem : BaseBehaviour
{
	public float speed = 100f;
	public float turnSpeed = 60f;
	public float inputTurnSpeed = 90f;
	public float levelLerp = 2f;
	public float velocityLerp = 2f;
	public int avoidLayer;

	public bool AutoPilot;
	public bool FollowTarget;
	public bool SimpleControl;
	public bool FixedX;
	public bool FixedY;
	public bool FixedZ;
	[HideInInspector]
	public bool preventInput;
	[HideInInspector]
	public Vector3 PositionTarget;
	[HideInInspector]
	public float speedMult = 1f;
	[HideInInspector]
	public Quaternion mainRot;
	[HideInInspector]
	public WeaponSystem weaponSystem;
	[HideInInspector]
	[System.NonSerialized]
	public TeamManager.Team team;

	protected Vector2 axisInput;
	protected float turnInput;

	void Awake()
	{
		BaseAwake();
		mainRot = myTransform.rotation;
		weaponSystem = GetComponent<WeaponSystem>();
	}

	void Start()
	{
		// A squadron may have set the team already; otherwise it is the team of the plane's tag.
		if (team == null)
		{
			team = TeamManager.GetMyTeam(gameObject.tag);
		}
	}

	/// <summary>
	/// Stick input: x rolls, y pitches.
	/// </summary>
	public void AxisControl(Vector2 input)
	{
		axisInput = input;
	}

	/// <summary>
	/// Yaw input.
	/// </summary>
	public void TurnControl(float input)
	{
		turnInput = input;
	}

	/// <summary>
	/// Eases the plane toward a formation slot.
	/// </summary>
	public void LockInTo(Vector3 position, Quaternion rotation, float posLerp, float rotLerp)
	{
		myTransform.position = Vector3.Lerp(myTransform.position, position, posLerp * Time.deltaTime);
		mainRot = Quaternion.Lerp(mainRot, rotation, rotLerp * Time.deltaTime);
	}

	protected void SteerUpdate()
	{
		float step = Time.fixedDeltaTime;
		if (AutoPilot)
		{
			Vector3 toTarget = PositionTarget - myTransform.position;
			if (FollowTarget && toTarget.sqrMagnitude > 0f)
			{
				mainRot = Quaternion.RotateTowards(mainRot, Quaternion.LookRotation(toTarget), turnSpeed * step);
			}
		}
		else if (!preventInput)
		{
			float pitch = FixedX ? 0f : axisInput.y;
			float yaw = FixedY ? 0f : turnInput;
			float roll = FixedZ ? 0f : -axisInput.x;
			mainRot = mainRot * Quaternion.Euler(pitch * inputTurnSpeed * step, yaw * inputTurnSpeed * step, roll * inputTurnSpeed * step);
		}
		if (SimpleControl)
		{
			// The wings ease back to level.
			Vector3 eulers = mainRot.eulerAngles;
			eulers.z = Mathf.LerpAngle(eulers.z, 0f, levelLerp * step);
			mainRot = Quaternion.Euler(eulers);
		}
	}

	void FixedUpdate()
	{
		SteerUpdate();
		myTransform.rotation = mainRot;
		rigidbody.velocity = Vector3.Lerp(rigidbody.velocity, myTransform.forward * speed * speedMult, velocityLerp * Time.fixedDeltaTime);
		// Projectiles learn their side from the weapon system.
		if (weaponSystem != null && weaponSystem.team != team)
		{
			weaponSystem.SetTeam(team);
		}
	}
}
