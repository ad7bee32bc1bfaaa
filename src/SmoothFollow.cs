using UnityEngine;
 
[AddComponentMenu("Camera-Control/Smooth Follow")]
[System.Serializable]
public class SmoothFollow : MonoBehaviour {
	
     public Transform target;
     public float distance = 10.0f;
     public float height = 5.0f;
     /// <summary>
     /// Damping is a lerp rate per second; once rate times deltaTime reaches 1, the value snaps
     /// fully.
     /// </summary>
     public float heightDamping = 2.0f;
     public float rotationDamping = 3.0f;
 
     public void LateUpdate() {
         // Early out if we don't have a target
         if (target!=null) {
             // Calculate the current rotation angles
             float wantedRotationAngle = target.eulerAngles.y;
             float wantedHeight = target.position.y + height;
 
             float currentRotationAngle = transform.eulerAngles.y;
             float currentHeight = transform.position.y;
 
             // Damp the rotation around the y-axis
             currentRotationAngle = Mathf.LerpAngle (currentRotationAngle, wantedRotationAngle, rotationDamping * Time.deltaTime);
 
             // Damp the height
             currentHeight = Mathf.Lerp (currentHeight, wantedHeight, heightDamping * Time.deltaTime);
 
             // Convert the angle into a rotation
             Quaternion currentRotation = Quaternion.Euler (0, currentRotationAngle, 0);
 
             // Set the position of the camera on the x-z plane to:
             // distance meters behind the target
             transform.position = target.position;
             // Only the damped yaw sets the offset, so target pitch and roll never tilt it. Yaw 90
             // with distance 10 puts the camera 10 units along -x.
             transform.position -= currentRotation * Vector3.forward * distance;
 
             // Set the height of the camera
             Vector3 position = transform.position;
             // The y from the offset is replaced, so height follows only the damped value.
             position.y = currentHeight;
             transform.position = position;
             
             // Always look at the target
             transform.LookAt (target);
         }
     }

	
	public void  Main (){
	}
}
