/*
 * Each frame, turns the object so its forward and up axes match the main camera's, keeping it
 * parallel to the view plane rather than pointed at the camera.
 */
using UnityEngine;

public class CameraFacingBillBoard : MonoBehaviour {

	public Camera main_Camera;

	void Start()
	{
		main_Camera = GameObject.FindWithTag ("MainCamera").transform.GetComponent <Camera>();
	}

	void Update()
	{
		transform.LookAt(transform.position + main_Camera.transform.rotation * Vector3.forward, main_Camera.transform.rotation * Vector3.up); 
	}
}
