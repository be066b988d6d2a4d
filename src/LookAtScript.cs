using UnityEngine;

public class LookAtScript : MonoBehaviour 
{
	public GameObject[] Target;
	public int i;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		
		// i has to be a valid index into Target; the camera turns to face that target every frame.
		transform.LookAt(Target [i].transform);
	}
}
