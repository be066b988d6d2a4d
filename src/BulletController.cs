/*
 * Drives the player's on-foot actions and the switch between walking and driving. Fire and grenade
 * presses each set a guard flag, play an animation and start a timed coroutine that spawns a
 * projectile with forward velocity; the matching release method clears the guard. SittingInCar and
 * OutOfCar run coroutines that, behind a fade image, swap which object is visible, what the camera
 * and minimap follow, which controller is enabled and which car button shows.
 */
using UnityEngine;
using System.Collections;

public class BulletController : MonoBehaviour {

	/// <summary>
	/// True from the moment the shoot animation starts until the bullet spawns 1.4 s later; public
	/// and static, so any script can read it.
	/// </summary>
	public static bool isFireAnim = false;

	private AudioSource mainCamAudio;
	public AudioClip GSound;

	public GameObject PlayerBullet_ACR;
	public GameObject PlayerBullet_FlintockPistol;
	public GameObject PlayerBullet_M92;
	public GameObject PlayerBullet_SubMachineGun;
	public GameObject PlayerBullet_Trabquilizer;

	public GameObject Grenade;

	public Transform PlayerBulletSpawn;
	public GameObject Player;

	public float speed = 50;
	public float GrenadeSpeed = 50;
	private bool isFire;
	private bool isKnife;
	private bool isGrenade;
	private GameObject Mc;

	public GameObject FadeImg;

	public GameObject inCarButton;
	public GameObject playerInCar;
	public GameObject outCarButton;
	public GameObject CarTrigger;
	public GameObject playerCar;
	public GameObject player;
	public GameObject rightDoor;

	/// <summary>
	/// Read again from PlayerPrefs on every shot, so a weapon change takes effect on the next
	/// bullet.
	/// </summary>
	private int weaponNo;

	/// <summary>
	/// Static, so one count is shared by every BulletController; it drops when the throw starts,
	/// not when the grenade spawns.
	/// </summary>
	public static int NoOfGrenades;

	void Start()
	{
		mainCamAudio = GameObject.FindWithTag ("MainCamera").transform.GetComponent<AudioSource>();
		Mc = GameObject.FindWithTag ("MainCamera");
	}

	void Update()
	{
	}
		
	public void PlayerFireDown()
	{
		// Presses are ignored while isFire is set, but PlayerFireUp clears it. A release followed
		// by a new press inside the 1.4 s window therefore starts a second Wait and a second
		// bullet.
		if (!isFire) 
		{
			isFire = true;

			Player.GetComponent<Animator> ().Play ("shoot");
			isFireAnim = true;

			StartCoroutine (Wait ());
		}
	}

	public void PlayerFireUp()
	{
		isFire = false;
	}

	public void GrenadeThrowDown()
	{
		if (!isGrenade && NoOfGrenades != 0)
		{
			isGrenade = true;
			NoOfGrenades--;
			Player.GetComponent<Animator> ().Play ("GrenadeThrow");
				
			StartCoroutine (WaitGrenadeThrow ());
		}
	}

	IEnumerator WaitGrenadeThrow()
	{
		// The 2 s delay lets the throw animation play before the grenade appears at the bullet
		// spawn point, moving forward at GrenadeSpeed.
		yield return new WaitForSeconds (2f);
		GameObject grenade = (GameObject)Instantiate (Grenade, PlayerBulletSpawn.position, PlayerBulletSpawn.rotation);
		grenade.GetComponent<Rigidbody> ().velocity = grenade.transform.forward * GrenadeSpeed;
	}

	public void GrenadeThrowUP()
	{
		isGrenade = false;
	}

	public void PlayeKnifeDown()
	{
		// The knife spawns nothing; it plays GSound through the main camera's AudioSource and the
		// attack animation, then waits for PlayerKnifeUp before it can repeat.
		if (!isKnife)
		{
			isKnife = true;
			mainCamAudio.PlayOneShot (GSound);
			Player.GetComponent<Animator> ().Play ("KnifeAttack");
		}
	}

	public void PlayerKnifeUp()
	{
		isKnife = false;
	}

	IEnumerator Wait()
	{
		yield return new WaitForSeconds (1.4f);
		// WeaponNo picks the prefab: 0, 5, 6, 7 and 8 each map to one bullet type. Any other value
		// spawns nothing but still clears both flags.
		weaponNo = PlayerPrefs.GetInt ("WeaponNo");

		if (weaponNo == 0) {
			GameObject bulletClone = (GameObject)Instantiate (PlayerBullet_M92, PlayerBulletSpawn.position, PlayerBulletSpawn.rotation);
			bulletClone.GetComponent<Rigidbody> ().velocity = bulletClone.transform.forward * speed;
		}
		if (weaponNo == 5) {
			GameObject bulletClone = (GameObject)Instantiate (PlayerBullet_FlintockPistol, PlayerBulletSpawn.position, PlayerBulletSpawn.rotation);
			bulletClone.GetComponent<Rigidbody> ().velocity = bulletClone.transform.forward * speed;
		}
		if (weaponNo == 6) {
			GameObject bulletClone = (GameObject)Instantiate (PlayerBullet_Trabquilizer, PlayerBulletSpawn.position, PlayerBulletSpawn.rotation);
			bulletClone.GetComponent<Rigidbody> ().velocity = bulletClone.transform.forward * speed;
		}
		if (weaponNo == 7) {
			GameObject bulletClone = (GameObject)Instantiate (PlayerBullet_ACR, PlayerBulletSpawn.position, PlayerBulletSpawn.rotation);
			bulletClone.GetComponent<Rigidbody> ().velocity = bulletClone.transform.forward * speed;
		}
		if (weaponNo == 8) {
			GameObject bulletClone = (GameObject)Instantiate (PlayerBullet_SubMachineGun, PlayerBulletSpawn.position, PlayerBulletSpawn.rotation);
			bulletClone.GetComponent<Rigidbody> ().velocity = bulletClone.transform.forward * speed;
		}

		isFire = false;
		isFireAnim = false;
	}


	public void SittingInCar()
	{
		Player.GetComponent<Animator> ().Play ("EnterInCar");
		// The player takes CarTrigger's rotation for the enter animation, and controls stay hidden
		// until the coroutine finishes about 2.05 s later.
		player.transform.rotation = CarTrigger.transform.rotation;
		gameObject.GetComponent<GamePlayController> ().gpuiScript.HideControls ();
		GamePlayUIController.isCarSelected = true;
		StartCoroutine (waitSittingInCar ());
	}

	IEnumerator waitSittingInCar()
	{
		// The door opens 0.8 s into the enter animation; the fade image then covers the swap that
		// happens 1.25 s later.
		yield return new WaitForSeconds (0.8f);
		rightDoor.GetComponent<Animator> ().Play ("RightDoorOpen");
		FadeImg.SetActive (true);
		FadeImg.GetComponent<Animator> ().Play ("fadingImg");
		yield return new WaitForSeconds (1.25f);
		playerInCar.SetActive (true);
		// The CharacterController is turned off before the player is parented under the car and
		// deactivated, so it no longer moves the on-foot character.
		Player.GetComponent<CharacterController> ().enabled = false;
		Player.transform.SetParent (playerCar.transform);
		Player.SetActive (false);
		outCarButton.SetActive (true);
		inCarButton.SetActive (false);
		CarTrigger.SetActive (false);
		FadeImg.SetActive (false);

			// adjusting Main Camera

		Mc.GetComponent<VehicleCamera> ().SetTarget (playerCar.transform);
		// The camera follows the car 6 units back and 1 unit up; on foot the same distance is used
		// with a height of 1.08.
		Mc.GetComponent<VehicleCamera> ().distance = 6f;
		Mc.GetComponent<VehicleCamera> ().height = 1f;

		// The car controller is only enabled once the player is seated, and waitOutOfCar disables
		// it again.
		playerCar.GetComponent<RCC_CarControllerV3> ().enabled = true;

		//Adujsting MapCanvas

		playerCar.GetComponent<MapMarker> ().isActive = false;
		// Controls come back and the minimap tracks the car, while the car's own map marker stays
		// off because the car now stands for the player.
		gameObject.GetComponent<GamePlayController> ().gpuiScript.ShowControls ();
		gameObject.GetComponent<GamePlayController> ().gpuiScript.miniMapObjs.gameObject.GetComponent<MapCanvasController> ().playerTransform = playerCar.transform;
	}

	public void OutOfCar()
	{
		rightDoor.GetComponent<Animator> ().Play ("RightDoorOpen");
		// The CharacterController is switched back on at once, while the player is still inactive
		// and parented to the car; the coroutine reactivates and unparents the player 1.6 s later.
		Player.GetComponent<CharacterController> ().enabled = true;
		gameObject.GetComponent<GamePlayController> ().gpuiScript.HideControls ();
		GamePlayUIController.isCarSelected = false;
		StartCoroutine (waitOutOfCar ());
	}

	IEnumerator waitOutOfCar()
	{
		yield return new WaitForSeconds (0.4f);
		FadeImg.SetActive (true);
		FadeImg.GetComponent<Animator> ().Play ("fadingImg");
		yield return new WaitForSeconds (1.2f);
		playerInCar.SetActive (false);
		Player.SetActive (true);
		// SetParent(null) keeps the world position, so the player steps out wherever the car has
		// been driven.
		Player.transform.SetParent (null);
		inCarButton.SetActive (true);
		outCarButton.SetActive (false);
		CarTrigger.SetActive (true);
		FadeImg.SetActive (false);

			//Adjusting Main Camera
	
		Mc.GetComponent<VehicleCamera> ().SetTarget (player.transform.Find ("CamRef").transform);
		Mc.GetComponent<VehicleCamera> ().distance = 6f;
		Mc.GetComponent<VehicleCamera> ().height = 1.08f;

		playerCar.GetComponent<RCC_CarControllerV3> ().enabled = false;

			//Adjusting MapCanvas

		playerCar.GetComponent<MapMarker> ().isActive = true;
		// The minimap tracks the player again, and the car's marker returns so the parked car
		// shows on the map.
		gameObject.GetComponent<GamePlayController> ().gpuiScript.ShowControls ();
		gameObject.GetComponent<GamePlayController> ().gpuiScript.miniMapObjs.gameObject.GetComponent<MapCanvasController> ().playerTransform = Player.transform;
	}

}
