/*
 * Every 3 s, after a first 3 s wait, gives the SmoothFollow on mc a randomly chosen target.
 */
using UnityEngine;

public class CameraTarget : MonoBehaviour {

	public GameObject[] targets;
	public GameObject mc;

	private int i;

	void Start ()
	{
		InvokeRepeating ("RandomTargets", 3, 3);
	}

	void Update ()
	{

	}

	public void RandomTargets()
	{
		// Random.Range with int arguments excludes the maximum, so only targets[0] and targets[1]
		// are ever picked.
		i =  Random.Range(0,2);
		mc.GetComponent<SmoothFollow> ().target = targets[i].transform;
	}

}
