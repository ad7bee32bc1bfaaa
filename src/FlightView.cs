using UnityEngine;

/// <summary>
/// Camera rig made as a child of the player plane; one of its cameras is enabled at a time. Once
/// it is unparented it follows the plane itself, keeping the offset it had as a child.
/// </summary>
public class FlightView : MonoBehaviour
{
	public Camera[] cameras;
	public int activeCamera;

	protected Transform target;
	protected Vector3 offset;
	protected Quaternion rotationOffset;

	void Awake()
	{
		target = transform.parent;
		offset = transform.localPosition;
		rotationOffset = transform.localRotation;
		if (cameras.Length == 0)
		{
			cameras = GetComponentsInChildren<Camera>();
		}
		EnableActive();
	}

	protected void EnableActive()
	{
		for (int i = 0; i < cameras.Length; i++)
		{
			cameras[i].enabled = (i == activeCamera);
		}
	}

	public void SwitchCameras()
	{
		activeCamera = (activeCamera + 1) % cameras.Length;
		EnableActive();
	}

	public Camera GetActiveCamera()
	{
		return cameras.Length > 0 ? cameras[activeCamera] : null;
	}

	void LateUpdate()
	{
		if (target != null && transform.parent == null)
		{
			transform.position = target.position + target.rotation * offset;
			transform.rotation = target.rotation * rotationOffset;
		}
	}
}
