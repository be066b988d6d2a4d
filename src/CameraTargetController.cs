/*
 * At start, points the main camera's VehicleCamera at the first child of the current level's
 * target object.
 */
using UnityEngine;

public class CameraTargetController : MonoBehaviour {

	public MapCanvasController mcc;

	private GameObject mc;

	public GameObject[] LevelsTargets;

	void Start ()
	{
		mc = GameObject.FindGameObjectWithTag ("MainCamera");
		CamTarget ();
	}

	void Update () {
		
	}

	void CamTarget()
	{
		// LevelNo is 1-based, so level 3 uses LevelsTargets[2]; LevelNo must lie between 1 and the
		// array length.
		mc.GetComponent<VehicleCamera> ().target = LevelsTargets[PlayerPrefs.GetInt("LevelNo")-1].transform.GetChild (0).transform;
	}
}
