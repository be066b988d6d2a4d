/*
 * Turns the player's collisions and trigger entries into damage, drowning failure, toppled props
 * and a short instruction message, and shows the shared health as a UI fill bar each frame. Hit
 * lowers the static health, and at zero or below it switches off both control objects and opens a
 * panel. Timed outcomes run as coroutines: a prop disappears 2 s after it is hit, a drowning fails
 * the level after 0.1 s, and the message hides after 3 s.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class HurdleDetection : MonoBehaviour {

	/// <summary>
	/// Static, so every instance shares one value. Hit lowers it and Update reads it, and no shown
	/// line raises it again.
	/// </summary>
	public static int health = 100;
    public GameObject GameControls;
    public GameObject PlayerControls;
	GameObject gc;
	GameObject mc;
	RaycastHit hit;
	Animator anim;
	Vector3 right;
	Vector3 down;
	public static int excavatorOnFire;
	public Image healthBar;

	int truckNo;
	float timeInHours;
	float distanceTravelled;
	bool once;
	int maxHealth = 100;
	int lvlNo;

	void Start() 
	{

		// Reads the level chosen in LevelSelection.OnBtnLevel.
		lvlNo = PlayerPrefs.GetInt("LevelNo");
		// Tag lookups run once here; the water handlers use mc and gc, so Start must run before
		// any contact with water.
		mc = GameObject.FindGameObjectWithTag ("MainCamera");
		gc = GameObject.FindGameObjectWithTag ("GameController") ;
		anim = GetComponent<Animator>();

	}

	void Update()
	{
		right = transform.TransformDirection(Vector3.right);
		Debug.DrawRay(transform.position + transform.right, right, Color.red);
		// Casts 5 units from a point one unit to this object's right, along its local right axis.
		if (Physics.Raycast(transform.position + transform.right, right, out hit, 5))
		{
			if(hit.collider.tag == "SideCol")
			{
			}
		}
		else
		{
		}
		
		
		// The float cast avoids integer division: a health of 75 gives 0.75, while 75/100 in ints
		// would give 0.
		healthBar.fillAmount = (float)health / maxHealth ;

	}

	public void OnCollisionEnter(Collision col)
	{
		//check collider
		if(col.collider.tag == "StreetLights" || col.collider.tag == "Jail")
		{
			// Making the body non-kinematic lets physics knock the prop over. The hit object needs
			// a Rigidbody.
			col.gameObject.GetComponent <Rigidbody>().isKinematic = false ; 
			StartCoroutine(GateOff(col));
		}



		if (col.gameObject.tag == "Water")//Detect Player falling down in water
		{	
			// Stops the camera component on the main camera before the delayed fail.
			mc.GetComponent<VehicleCamera>().enabled = false;
			StartCoroutine(DrownWait());

		}

		// Damage per tag is 1, 2, 3 and 25, so from 100 health four tank shells bring health to 0.
		if (col.collider.tag == "EnemyBullet")
		{
			Hit(1);
		}
		if (col.collider.tag == "EnemyKnife")
		{
			Hit(2);
		}
		if (col.collider.tag == "EnemyHeavyBullet")
		{
			Hit(3);
		}
		if (col.collider.tag == "EnemyTankBullet")
		{
			Hit(25);
		}


	}
	public void OnCollisionExit(Collision col)
	{
		if(col.gameObject.tag !="Street" && col.gameObject.tag   !="Bullet" && col.gameObject.tag   !="GPlane")
		{
		}
	}

	IEnumerator GateOff(ControllerColliderHit hit)
	{
		yield return new WaitForSeconds(2);
		hit.gameObject.SetActive(false) ; 
	}

	/// <summary>
	/// Waits 2 s so the toppled prop stays visible, then deactivates it.
	/// </summary>
	IEnumerator GateOff(Collision hit)
	{
		yield return new WaitForSeconds(2);
		hit.gameObject.SetActive(false) ; 
	}

	public void OnTriggerEnter  (Collider  col)
	{
		
		if (col.gameObject.tag == "Water")//Detect Player falling down in water
		{	
			mc.GetComponent<VehicleCamera>().enabled = false;
			StartCoroutine(DrownWait());

		}

		// Applies only when this object carries the Player tag.
		if(col.gameObject.tag == "PickMrSwissCarParking" &&  gameObject.tag == "Player")
		{
			GameObject.FindWithTag("GameControllerUI").GetComponent<GamePlayUIController>().insText.gameObject.SetActive(true)  ;
			GameObject.FindWithTag("GameControllerUI").GetComponent<GamePlayUIController>().insText.text = "First pick your car...!!"  ;
			StartCoroutine(Waittext());

		}

	}
	void OnTriggerStay(Collider col)
	{

	}

	void OnTriggerExit(Collider col)
	{

	}

	/// <summary>
	/// Calls Win after 1.5 s.
	/// </summary>
	IEnumerator SuccessWait()
	{
		yield return new WaitForSeconds(1.5f);
		GameObject.FindWithTag("GameController").GetComponent<GamePlayController>().Win() ;
	}

	/// <summary>
	/// Calls CallFail, then Failed with the drowning message, in that order.
	/// </summary>
	IEnumerator DrownWait()
	{
		yield return new WaitForSeconds(.1f);
		gc.GetComponent <GamePlayController>().CallFail();
		gc.GetComponent <GamePlayController>().Failed("You're Drown!\n Start over by pressing the RESTART button");
	}
	IEnumerator ResetOnceWait()
	{
		yield return new WaitForSeconds(1f);
		once = false;
	}

	/// <summary>
	/// Lifts the object 3 units straight up and keeps x and z.
	/// </summary>
	public void OnRefreshBtn()
	{
        gameObject.transform.position = new Vector3(gameObject.transform.position.x, gameObject.transform.position.y + 3,
                                               gameObject.transform.position.z);
	}

	/// <summary>
	/// Runs the events at 1 s, 3 s and 6 s in total: open, escape, then Win.
	/// </summary>
	IEnumerator DinoRun()
	{

		yield return new WaitForSeconds(1);
		JailOpen();
		yield return new WaitForSeconds(2);
		DinoEscape();
		yield return new WaitForSeconds(3);
		GameObject.FindWithTag("GameController").GetComponent<GamePlayController>().Win() ;
	}
	public void JailOpen()
	{
	}
	public void DinoEscape()
	{
	}
	IEnumerator Waittext()
	{
		yield return new WaitForSeconds(3);
		GameObject.FindWithTag("GameControllerUI").GetComponent<GamePlayUIController>().insText.gameObject.SetActive(false)  ;
	}
	/// <summary>
	/// Each call subtracts again, so further hits below zero repeat the shutdown steps. GetChild(4)
	/// is the fifth child of allPanels.
	/// </summary>
	public void	Hit(int damage)
	{
		health -= damage;
		once = false;
		if(health <=0)
		{
            GameControls.SetActive(false);
            PlayerControls.SetActive(false);
			GameObject.FindWithTag("GameControllerUI").GetComponent<GamePlayUIController>().allPanels.transform.GetChild(4).gameObject.SetActive (true);
		}
	}
	/// <summary>
	/// Calls Failed with the injury message after 2 s.
	/// </summary>
	IEnumerator DeathWait()
	{
		yield return new WaitForSeconds(2);
		GameObject.FindWithTag("GameController").GetComponent<GamePlayController>().Failed("Player's critically injured!\n Start over by pressing the RESTART button") ;
	}
}
