using UnityEngine;

[AddComponentMenu("Camera-Control/Smooth Follow")]
public class SmoothFollow : MonoBehaviour 
{
		public Transform target;
		public float yRotation;
		public float distance = 10.0f;
		public float height = 5.0f;
		public float heightDamping = 2.0f;
		public float rotationDamping = 3.0f;
		
		void  Start()
		{
				// Invoke calls by name with no arguments, which SetTarget(Transform) cannot take,
				// so the target has to be assigned in the inspector or through a direct SetTarget
				// call.
				Invoke("SetTarget",0.5f);
		}
		
		public void SetTarget(Transform tar)
		{
				target = tar;
		}

		void  LateUpdate ()
		{
				// Early out if we don't have a target
				if (!target)
						return;
		
				// Calculate the current rotation angles
				var wantedRotationAngle = target.eulerAngles.y;
				var wantedHeight = target.position.y + height;
				
				var currentRotationAngle = transform.eulerAngles.y;
				var currentHeight = transform.position.y ;
				
				// Damp the rotation around the y-axis
				currentRotationAngle = Mathf.LerpAngle (currentRotationAngle, wantedRotationAngle + yRotation, rotationDamping * Time.deltaTime);
		
				// Damp the height
				currentHeight = Mathf.Lerp(currentHeight , wantedHeight, heightDamping * Time.deltaTime);
		
				// Convert the angle into a rotation
				var currentRotation = Quaternion.Euler (0, currentRotationAngle, 0);
				
				// Set the position of the camera on the x-z plane to:
				// distance meters behind the target
				transform.position = target.position;
				// Only the heading is damped; x and z follow the target exactly, at distance
				// metres behind it on the damped heading.
				transform.position -= currentRotation * Vector3.forward * distance;
				
				// Set the height of the camera
				transform.position = new Vector3(transform.position.x,currentHeight,transform.position.z);
				
				// Always look at the target
				transform.LookAt (target);
		}
}
