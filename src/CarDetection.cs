/*
 * Handles the car's trigger zones for picking up and dropping off mrSwiss. Staying in a parking
 * zone fills a progress image each physics step. A full bar sets a fixed camera view, snaps the
 * car to the zone's first child and disables that zone, then either starts mrSwiss walking
 * (pickup) or calls Win (drop-off). Touching the object named EnemyInfo shows a warning for 1.5 s.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class CarDetection : MonoBehaviour {

	public Image ParkingImg;

	public GameObject mrSwiss;
	public GameObject SwissDrop;
	bool once, twice;

	public GamePlayUIController gpuic;



	void Start () 
	{

	}
	
	void Update ()
	{

	}

	void OnTriggerEnter(Collider col)
	{
		// Matched by object name rather than tag, so renaming that object stops the warning.
		if (col.gameObject.name == "EnemyInfo") 
		{
			gpuic.insText.gameObject.SetActive (true);
			gpuic.insText.text = "Warning...!! \n There are some enemies cameout of the car and kill them first..";
			StartCoroutine (WaitTextoff ());
		}
	}

	void OnTriggerStay(Collider col)
	{
		
		if (col.gameObject.tag == "PickMrSwissCarParking")
		{
			ParkingImg.gameObject.SetActive (true);
			// Image.fillAmount clamps to 0 to 1, so repeated 0.01 steps land exactly on 1 even if
			// the float sum drifts. That takes about 100 stay calls, roughly 2 s at the default
			// 0.02 s fixed step.
			ParkingImg.fillAmount += 0.01f;
			// once keeps the pickup from firing more than one time.
			if (ParkingImg.fillAmount == 1 && !once)
			{

				GameObject.FindGameObjectWithTag ("MainCamera").GetComponent<VehicleCamera> ().distance = 13.6f;
				GameObject.FindGameObjectWithTag ("MainCamera").GetComponent<VehicleCamera> ().height = 2.5f;
				GameObject.FindGameObjectWithTag ("MainCamera").GetComponent<VehicleCamera> ().Angle = 10.74f;
				GameObject.FindGameObjectWithTag ("MainCamera").GetComponent<VehicleCamera> ().yRotation = 237.98f;

				// Snapping to the zone's first child and turning off its BoxCollider stops further
				// stay calls from this zone.
				gameObject.transform.position = col.transform.GetChild(0).transform.position;
				col.gameObject.GetComponent<BoxCollider> ().enabled = false;
				col.GetComponent<MapMarker> ().isActive = false;


				mrSwiss.GetComponent<hoMove> ().enabled = true;
				mrSwiss.GetComponent<Animator> ().Play ("walk");
				ParkingImg.gameObject.SetActive (false);
				ParkingImg.fillAmount = 0;
				once = true;

				GameObject.FindWithTag ("GameControllerUI").GetComponent<GamePlayUIController> ().HideControls ();
			}

		}


		if(col.gameObject.tag == "DropSwissCarParking")
		{
			ParkingImg.gameObject.SetActive (true);
			ParkingImg.fillAmount += 0.01f;
			// Same fill rule as the pickup; twice keeps Win from being called more than once.
			if (ParkingImg.fillAmount == 1 && !twice)
			{
				GameObject.FindGameObjectWithTag ("MainCamera").GetComponent<VehicleCamera> ().distance = 13.6f;
				GameObject.FindGameObjectWithTag ("MainCamera").GetComponent<VehicleCamera> ().height = 2.5f;
				GameObject.FindGameObjectWithTag ("MainCamera").GetComponent<VehicleCamera> ().Angle = 10.74f;
				GameObject.FindGameObjectWithTag ("MainCamera").GetComponent<VehicleCamera> ().yRotation = 237.98f;
				
				gameObject.transform.position = col.transform.GetChild(0).transform.position;
				col.gameObject.GetComponent<BoxCollider> ().enabled = false;
				col.GetComponent<MapMarker> ().isActive = false;
				ParkingImg.gameObject.SetActive (false);
				twice = true;
				GameObject.FindWithTag ("GameController").GetComponent<GamePlayController> ().Win ();
			}

		}
	}

	IEnumerator WaitTextoff()
	{
		// Hides the warning 1.5 s after it appears; a second EnemyInfo contact starts another
		// timer without cancelling the first.
		yield return new WaitForSeconds (1.5f);
		gpuic.insText.gameObject.SetActive (false);
	}

	void OnTriggerExit(Collider col)
	{
		if (col.gameObject.tag == "PickMrSwissCarParking")
		{
			ParkingImg.gameObject.SetActive (false);
			// Leaving the pickup zone resets progress; leaving the drop-off zone keeps its fill.
			ParkingImg.fillAmount = 0;

		}

		if(col.gameObject.tag == "DropSwissCarParking")
		{
			ParkingImg.gameObject.SetActive (false);
		}
	}


}
