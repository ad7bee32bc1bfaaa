using UnityEngine;

public class LeadTarget
{
	protected Vector3		targetLastPos;
	protected Quaternion	targetLastRot;

	/// <summary>
	/// Returns an aim offset that leads a moving target. Its speed comes from how far it has moved
	/// since the previous call, stored in targetLastPos, divided by time. It is multiplied along
	/// the target's forward by the projectile's travel time, scaled up by the target's turn rate,
	/// and then jittered.
	/// </summary>
	public Vector3 LeadTargetOffset(Transform fromPoint, Transform toPoint, float projectileSpeed, float angleLead, float leadMult, float time, float maxOffset)
	{
		Vector3 distPrev = toPoint.position - targetLastPos;
		targetLastPos = toPoint.position;
		// If the target moved 2 units with time 0.1, speed is 20.
		float speed = distPrev.magnitude / time;
		
		Vector3 toTarget = toPoint.position - fromPoint.position;
		// Distance 100 at projectileSpeed 50 gives 2 seconds, so the forward offset is 40 times
		// leadMult.
		float travelTime = toTarget.magnitude / projectileSpeed;
		
		Vector3	projectedPosition = toPoint.forward * (travelTime * speed) * leadMult;
		if (angleLead > 0)
		{
			Quaternion lookRot = Quaternion.LookRotation(toPoint.forward);
			float smoothAngle = Quaternion.Angle(targetLastRot, lookRot) / time;
			targetLastRot = lookRot;
			
			// A turn rate equal to angleLead doubles the offset.
			projectedPosition *= (1 + smoothAngle / angleLead);
		}
		
		if (maxOffset != 0)
		{
			Vector3 randomDir = Vector3.zero;
			randomDir.x = Random.Range(-maxOffset, maxOffset);
			randomDir.y = Random.Range(-maxOffset, maxOffset);
			// The jitter lies in the target's local X and Y axes.
			projectedPosition += toPoint.rotation * randomDir;
		}

		return projectedPosition;
	}

	public void SetLastPosRot(Transform copyTransform)
	{
		targetLastPos = copyTransform.position;
		targetLastRot = copyTransform.rotation;
	}
}
