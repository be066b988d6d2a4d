/*
 * Runs the gameplay screen's UI: it picks the on-foot control set from the saved WeaponNo, shows
 * and hides control panels, pauses and resumes, moves between levels, restores health after a
 * rewarded video, enables weapon buttons by purchase state each frame and cycles camera presets.
 * GamePlayController calls HideControls and ShowControls and writes insText, and reads isStart to
 * run its timer. allPanels children are used by index: 0 pause, 1 fail, 2 win, 3 crash, 4 reward
 * video, 5 bonus prompt. Start resets the shared statics before Starter shows the controls.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.SocialPlatforms;

public class GamePlayUIController : MonoBehaviour
{
	/// <summary>
	/// Saved LevelNo, read again in Awake, Starter and every Update, so a change in PlayerPrefs is
	/// seen on the next frame.
	/// </summary>
	int lvlNo;
	int unLockedLvl;
	int carNo;
	int controlNo;
	int l;
	/// <summary>
	/// Statics outlive scene loads; AllStaticZero clears isCarSelected and isknifeSelected but not
	/// isTankSelected.
	/// </summary>
	public static bool isknifeSelected;
	public static bool isCarSelected;
	public static bool isTankSelected;
	
	public GameObject gunControlles;
	public GameObject CarControls;
	public GameObject KnifeControlles;
	
	public GameObject InAppPannel;
	
	/// <summary>
	/// The on-foot control set now chosen, pointing at gunControlles or KnifeControlles;
	/// ShowControls reassigns it and HideControls turns it off.
	/// </summary>
	public GameObject playerControls;


	public GameObject PlayerAllControlles;
	public GameObject gamePannel;
	public GameObject PlayerOtherControlles;

	public GameObject allPanels;
	public GameObject miniMapObjs;
	public GameObject lvlsImages;
	
	public GamePlayController gpc ; 
	public TimeController tc;
	
	public Text insText;
	public Text cashText;
	
	/// <summary>
	/// Keeps the Escape check in Update from pausing again while the pause panel is open.
	/// </summary>
	public bool isPaused;
	public bool isPressed;
	
	public static bool isTime;
	/// <summary>
	/// GamePlayController.Update adds elapsed time only while this is true; Starter sets it and
	/// nothing here clears it.
	/// </summary>
	public static bool isStart;
	public AudioClip btnPress;

	GameObject mc;
	/// <summary>
	/// Which of the six camera presets OnCamera applies next; it starts at 1 and cycles 1, 2, 3, 4,
	/// 5, 0, 1.
	/// </summary>
	int timesClick =1 ;
	public GameObject[] WeaponsBtnsInGamplay; 
	void  Awake()
	{
		// WeaponNo is reset to 0 on every load of this scene, so play starts with weapon 0 and the
		// gun controls.
		PlayerPrefs.SetInt("WeaponNo",0);
		lvlNo = PlayerPrefs.GetInt ("LevelNo");
		
		if(PlayerPrefs.GetInt ("WeaponNo") >= 1 && PlayerPrefs.GetInt ("WeaponNo") <=3)
		{
			playerControls = KnifeControlles;
		}
		
		if(PlayerPrefs.GetInt ("WeaponNo") == 0 || PlayerPrefs.GetInt ("WeaponNo") >= 5  || PlayerPrefs.GetInt ("WeaponNo") <= 6  || PlayerPrefs.GetInt ("WeaponNo") <= 8  || PlayerPrefs.GetInt ("WeaponNo") <= 9)
		{
			playerControls = gunControlles;
		}
		
		// Subscribes to the ad service's static completion event so a finished rewarded video
		// restores health.
		ConsoliAds.onRewardedVideoAdCompletedEvent	+=rewardHealth;

	}

	void OnDestroy()
	{
		// Paired with the subscription in Awake; without it the static event would keep calling
		// rewardHealth on this destroyed controller.
		ConsoliAds.onRewardedVideoAdCompletedEvent	-=rewardHealth;
	}

	/// <summary>
	/// Adds 80 to the shared health (20 becomes 100), brings back HurdleDetection's game controls,
	/// unpauses and closes panel 4.
	/// </summary>
	public void rewardHealth()
	{
		HurdleDetection. health += 80;
		GetComponent <AudioSource>().PlayOneShot(btnPress);
		gpc.Player.GetComponent<HurdleDetection>().GameControls.gameObject.SetActive(true);
		gpc.Player.GetComponent<HurdleDetection>().PlayerControls.SetActive(false);
		Time.timeScale = 1f;
		isPaused = false;
		isTime = true;
		allPanels.transform.GetChild (4).gameObject.SetActive(false);
	}
	void Start()
	{
		// Levels 4 and 7 start with every on-foot control and weapon off. In Start, after every
		// Awake, so GamePlayController.Awake does not turn the start weapon on again.
		if (lvlNo == 4 || lvlNo == 7) 
		{
			PlayerOtherControlles.SetActive (false);
			playerControls.SetActive (false);
			gunControlles.SetActive(false);
			KnifeControlles.SetActive(false);
			foreach(GameObject nextWeaponInStart in gpc.Weapons)//LOOP THROUGH EACH WEAPON
			{
				nextWeaponInStart.SetActive(false);//DEACTIVATE THEM
			} 
		}
		// Runs before Starter, whose delayed ShowControl reads isCarSelected; resetting first
		// stops a car flag left from an earlier scene from showing car controls.
		AllStaticZero ();
		Starter ();
		HurdleDetection.health = 100;
		// Cached for OnCamera, which uses it on every press.
		mc = GameObject.FindGameObjectWithTag ("MainCamera");
	}
	public void Starter()
	{
		lvlNo = PlayerPrefs.GetInt ("LevelNo");
		unLockedLvl = PlayerPrefs.GetInt ("LevelOpen");
		// controlNo is stored here only.
		controlNo = PlayerPrefs.GetInt ("Controls");
		ShowControls ();

		isTime = true;
		isStart = true;

	}
	void Update()
	{
		lvlNo = PlayerPrefs.GetInt ("LevelNo");
		 unLockedLvl = PlayerPrefs.GetInt("LevelOpen");
		// In levels 3 and 5 the grenade button, child 1, shows while grenades remain; elsewhere it
		// is left as it is until the count reaches 0.
		if((lvlNo == 3 && BulletController.NoOfGrenades != 0) ||(lvlNo  == 5 && BulletController.NoOfGrenades != 0))
		{
			PlayerOtherControlles.transform.GetChild(1).gameObject.SetActive(true);
		}
		
		if(BulletController.NoOfGrenades == 0)
		{
			PlayerOtherControlles.transform.GetChild(1).gameObject.SetActive(false);
		}
		
		if (isPaused == false && Input.GetKeyUp (KeyCode.Escape))
		{
			OnButtonPause(); 
		}
		cashText.text = PlayerPrefs.GetInt ("TotalCash").ToString ();//LATEST CASH : TOTAL CASH

		Debug.Log ("IS CAR SELECTED >>>>" + isCarSelected);
		// WeaponBuyStatusN drives button N-1; only the value 1 enables it, and any other value,
		// including a missing key read as 0, disables it. With WeaponBuyStatus3 = 1,
		// WeaponsBtnsInGamplay[2] is enabled. The array needs at least eight entries.
		if(PlayerPrefs.GetInt("WeaponBuyStatus1") != 1)  
		{
			WeaponsBtnsInGamplay[0].GetComponent<Button>().interactable = false;
		}
		else if(PlayerPrefs.GetInt("WeaponBuyStatus1") == 1)
		{
			WeaponsBtnsInGamplay[0].GetComponent<Button>().interactable = true;
		}
		
		
		
		if(PlayerPrefs.GetInt("WeaponBuyStatus2") != 1)  
		{
			WeaponsBtnsInGamplay[1].GetComponent<Button>().interactable = false;
		}
		else if(PlayerPrefs.GetInt("WeaponBuyStatus2") == 1)
		{
			WeaponsBtnsInGamplay[1].GetComponent<Button>().interactable = true;
		}
		
		
		
		
		if(PlayerPrefs.GetInt("WeaponBuyStatus3") != 1)  
		{
			WeaponsBtnsInGamplay[2].GetComponent<Button>().interactable = false;
		}
		else if(PlayerPrefs.GetInt("WeaponBuyStatus3") == 1)
		{
			WeaponsBtnsInGamplay[2].GetComponent<Button>().interactable = true;
		}
		
		
		
		
		if(PlayerPrefs.GetInt("WeaponBuyStatus4") != 1)  
		{
			WeaponsBtnsInGamplay[3].GetComponent<Button>().interactable = false;
		}
		else if(PlayerPrefs.GetInt("WeaponBuyStatus4") == 1)
		{
			WeaponsBtnsInGamplay[3].GetComponent<Button>().interactable = true;
		}
		
		
		
		
		if(PlayerPrefs.GetInt("WeaponBuyStatus5") != 1)  
		{
			WeaponsBtnsInGamplay[4].GetComponent<Button>().interactable = false;
		}
		else if(PlayerPrefs.GetInt("WeaponBuyStatus5") == 1)
		{
			WeaponsBtnsInGamplay[4].GetComponent<Button>().interactable = true;
		}
		
		
		
		
		if(PlayerPrefs.GetInt("WeaponBuyStatus6") != 1)  
		{
			WeaponsBtnsInGamplay[5].GetComponent<Button>().interactable = false;
		}
		else if(PlayerPrefs.GetInt("WeaponBuyStatus6") == 1)
		{
			WeaponsBtnsInGamplay[5].GetComponent<Button>().interactable = true;
		}
		
		
		
		
		if(PlayerPrefs.GetInt("WeaponBuyStatus7") != 1)  
		{
			WeaponsBtnsInGamplay[6].GetComponent<Button>().interactable = false;
		}
		else if(PlayerPrefs.GetInt("WeaponBuyStatus7") == 1)
		{
			WeaponsBtnsInGamplay[6].GetComponent<Button>().interactable = true;
		}
		
		
		
	
		if(PlayerPrefs.GetInt("WeaponBuyStatus8") != 1)  
		{
			WeaponsBtnsInGamplay[7].GetComponent<Button>().interactable = false;
		}
		else if(PlayerPrefs.GetInt("WeaponBuyStatus8") == 1)
		{
			WeaponsBtnsInGamplay[7].GetComponent<Button>().interactable = true;
		}
		
	}
	
	public void ResetPos()
	{
	}
	public void OnButtonMainMenu() 
	{
			GetComponent <AudioSource>().PlayOneShot(btnPress); 
			Time.timeScale =1 ;
			Application.LoadLevel ("Main_Menu");
		
	}
	/// <summary>
	/// isPressed tracks whether child 0 of the object tagged PlayerVan is on, so the first press
	/// turns it on and the next turns it off.
	/// </summary>
	public void OnBtnLightPress()
	{
		if(isPressed == false)
		{
			GameObject.FindWithTag("PlayerVan").transform.GetChild(0).gameObject.SetActive(true); 
			isPressed = true;
		}
		else if(isPressed == true)
		{
			GameObject.FindWithTag("PlayerVan").transform.GetChild(0).gameObject.SetActive(false);
			isPressed = false;
		}
	}
	
	/// <summary>
	/// Only asks for the video; health is given later by rewardHealth when the completion event
	/// fires.
	/// </summary>
	public void OnReward()
	{
		ConsoliAds.Instance.ShowRewardedVideo(4);
	}
	
	/// <summary>
	/// Declining the video closes panel 4, plays the death animation and goes to Failed, which
	/// counts a death in PlayerDead.
	/// </summary>
	public void BackToRewardvideoPannel()
	{
		allPanels.transform.GetChild (4).gameObject.SetActive(false);
		gpc.Player. GetComponent <Animator>().Play ("death");
		gpc.Failed ("Player is critically injuired...!!");
	}
	/// <summary>
	/// WaitForSeconds runs on scaled time, so while Time.timeScale is 0 the text stays on screen.
	/// </summary>
	public void ShowInsText(string ins,float time)
	{
		insText.gameObject.SetActive (true);
		insText.text =  ins;

		StartCoroutine(InsWait(time));
	}

	IEnumerator InsWait(float time)
	{
		yield return new WaitForSeconds (time);
		insText.text = string.Empty;
		insText.gameObject.SetActive (false);
	}
	
	public void OnButtonNextLevel()
	{
		// Level 10 is the last one; from there play returns to Level_Selection and no progress is
		// saved.
		if (lvlNo != 10)
		{
			// unLockedLvl is read every Update, so after Win raises LevelOpen from 3 to 4 on level
			// 3, this sees 3 != 4 and does not raise it a second time.
			if (lvlNo == unLockedLvl) 
			{
				PlayerPrefs.SetInt ("LevelOpen", PlayerPrefs.GetInt ("LevelOpen") + 1);
			}
			PlayerPrefs.SetInt ("LevelNo", PlayerPrefs.GetInt ("LevelNo") + 1); //NEXT LEVEL NO
			
			GetComponent <AudioSource>().PlayOneShot(btnPress); //BTN SOUND
			for (int i = 0; i < allPanels.transform.childCount; i++) //DAISABLE ALL PANELS
			{
				allPanels.transform.GetChild(i).gameObject.SetActive (false);
			}
			
			// Win and Failed leave Time.timeScale at 0, and the value carries into the next scene,
			// so it is restored before loading.
			Time.timeScale = 1;
			
			AllStaticZero ();
			
			Application.LoadLevel ("Objective_Scene");//NEXT LEVELOBJ SCENE
		}
		else
		{
			Application.LoadLevel ("Level_Selection");
		}
	}
	
	public void OnButtonPause()
	{
		GetComponent <AudioSource>().PlayOneShot(btnPress); 
		Time.timeScale = 0;
		isPaused = true;
		isTime = false;
		// Controls are hidden and a banner shown while paused; OnButtonResumeLevel undoes each
		// step.
		allPanels.transform.GetChild (0).gameObject.SetActive (true);//PAUSE
		HideControls ();
		ConsoliAds.Instance.ShowBanner (0);
		
	}
	
	public void OnButtonResumeLevel()
	{	
		GetComponent <AudioSource>().PlayOneShot(btnPress); 
		 Time.timeScale = 1;
		isPaused = false;
		isTime = true;
		ConsoliAds.Instance.HideBanner ();
		allPanels.transform.GetChild (0).gameObject.SetActive (false);
		// Time.timeScale is set to 1 before this, which the 0.3 s wait inside ShowControls needs
		// in order to finish.
		ShowControls ();
		
	}
	
	public void OnButtonRestartLevel()//on level retry
	{
		// A retry goes back through Objective_Scene instead of reloading this scene.
		Application.LoadLevel ("Objective_Scene");
		
		AllStaticZero ();//ALL STATIC VALUES BECAME AS THEY SHOULD BE--ACCORDING TO LEVEL

		ConsoliAds.Instance.ShowInterstitial (2);
		GetComponent <AudioSource>().PlayOneShot(btnPress);

	}
	/// <summary>
	/// Resets statics shared with other scripts: grenades to 10, the enemy kill count that CheckWin
	/// compares against to 0, and health to 100.
	/// </summary>
	public void AllStaticZero()
	{
		isCarSelected = false;
		isknifeSelected = false;//LEVEL1s
		BulletController.NoOfGrenades = 10;//LVL3,5 GRENADE
		EnemyRobotScript.EnemyDead = 0;//ENEMY DEAD
		HurdleDetection.health = 100;//MAIN PLAYER HEALTH
		l = 0;//AMMO FOR LENGTH TRUCK
	}
	public void ChangeWeaponInGamePlay()
	{
		// Controls are hidden while the weapon panel is open; BackToChangeWeaponInGamePlay shows
		// them again and so picks up the new control set.
		InAppPannel.SetActive(true);
		HideControls();
	}
	public void BackToChangeWeaponInGamePlay()
	{
		InAppPannel.SetActive(false);
		ShowControls();
	}
	
	/// <summary>
	/// weaponNo must be a valid index into gpc.Weapons, since ConfirmWeapon activates that entry.
	/// </summary>
	public void SelectedWeapon(int weaponNo)
	{
		PlayerPrefs.SetInt("WeaponNo",weaponNo); 
		ConfirmWeapon();
	}
	
	public void ConfirmWeapon() //THIS FUNCTION IS PLACED IN UI CONTROLLER CUZ IT IS DIRECTLY CONNECTED TO BTNS!
	{
		// Turning every weapon off before activating the saved index leaves only that one on.
		foreach(GameObject nextWeaponInGamePlay in gpc.Weapons)//LOOP THROUGH EACH WEAPON
		{
			
			nextWeaponInGamePlay.SetActive(false);//DEACTIVATE THEM---------------->FOR CHANGE WEAPON FROM GAMEPLAY
		} 
		gpc.Weapons[PlayerPrefs.GetInt("WeaponNo")].gameObject.SetActive(true);//THE WEAPON WHOSE INDEX WE HAVE WILL GET ACTIVATED---------------->FOR CHANGE WEAPON FROM GAMEPLAY
		
	}
	
	public void ShowControls()
	{
		// WeaponNo 1-3 chooses knife controls, 0 and 5-8 gun controls; 4 keeps the last ones.
		if(PlayerPrefs.GetInt ("WeaponNo") >= 1 && PlayerPrefs.GetInt ("WeaponNo") <=3 && PlayerPrefs.GetInt ("WeaponNo") != 4)
		{
			playerControls = KnifeControlles;
		}
		if(PlayerPrefs.GetInt ("WeaponNo") == 0 || PlayerPrefs.GetInt ("WeaponNo") >= 5  && PlayerPrefs.GetInt ("WeaponNo") <= 8 )
		{
			
			if(PlayerPrefs.GetInt ("WeaponNo") != 4)
			{
			playerControls = gunControlles;
			}
		}
		
		// The panels appear after 0.3 s of scaled time, so this must be called once time is
		// running.
		StartCoroutine (ShowControl ());
		
		// Level 4 keeps on-foot controls and weapons off each time; ShowControl also skips that
		// level.
		if (lvlNo == 4) 
		{
			PlayerOtherControlles.SetActive (false);
			gunControlles.SetActive(false);
			KnifeControlles.SetActive(false);
			playerControls.SetActive (false);
			foreach(GameObject nextWeaponInGamePlay in gpc.Weapons)//LOOP THROUGH EACH WEAPON
			{
				nextWeaponInGamePlay.SetActive(false);//DEACTIVATE THEM
			} 
		}
	}
	/// <summary>
	/// isCarSelected chooses car controls or on-foot controls; gamePannel is turned on in both
	/// cases.
	/// </summary>
	IEnumerator ShowControl()
	{
		
		Debug.Log("SHOW CONTROLS ");
		yield return new WaitForSeconds (.3f);
		
		if (lvlNo != 4) 
		{
			if (isCarSelected == false) 
			{
				PlayerAllControlles.gameObject.SetActive (true);//ACTIVATE AS LVL DEMANDS
				playerControls.gameObject.SetActive (true);
				gamePannel.SetActive (true);
				
				
				CarControls.gameObject.SetActive (false);
			} 
			
			else
			{
				PlayerAllControlles.gameObject.SetActive (false);//ACTIVATE AS LVL DEMANDS
				playerControls.gameObject.SetActive (false);
				gamePannel.SetActive (true);
				
				
				CarControls.gameObject.SetActive (true);
			}
		}
	}
	
	
	/// <summary>
	/// gunControlles is turned off directly as well as playerControls; knife controls go off only
	/// when playerControls points at them. gamePannel stays on.
	/// </summary>
	public void HideControls()
	{
		gunControlles.gameObject.SetActive (false);
		playerControls.gameObject.SetActive (false);
		CarControls.gameObject.SetActive (false);
		PlayerAllControlles.gameObject.SetActive (false);
		gamePannel.SetActive (true);
	}
	public void ShowRoboControls()
	{
	}
	
	/// <summary>
	/// Each press applies the preset for the current timesClick and moves to the next; after the
	/// preset at 5 it wraps to 0.
	/// </summary>
	public void OnCamera()
	{
		if (timesClick == 1)
		{
			mc.GetComponent<VehicleCamera> ().distance = 5.19f;
			mc.GetComponent<VehicleCamera> ().height = -0.3f;
			mc.GetComponent<VehicleCamera> ().Angle = -3.2f;
			mc.GetComponent<VehicleCamera> ().yRotation = -47.85f;
			timesClick = 2;
		} else if (timesClick == 2)
		{
			mc.GetComponent<VehicleCamera> ().distance = 4.9f;
			mc.GetComponent<VehicleCamera> ().height = -0.3f;
			mc.GetComponent<VehicleCamera> ().Angle = -3.78f;
			mc.GetComponent<VehicleCamera> ().yRotation = 36.08f;
			timesClick = 3;
		} else if (timesClick == 3)
		{
			mc.GetComponent<VehicleCamera> ().distance = 17.8f;
			mc.GetComponent<VehicleCamera> ().height = -1.8f;
			mc.GetComponent<VehicleCamera> ().Angle = 10.74f;
			mc.GetComponent<VehicleCamera> ().yRotation = -139.71f;
			timesClick = 4;
		} else if (timesClick == 4)
		{
			mc.GetComponent<VehicleCamera> ().distance = 13.6f;
			mc.GetComponent<VehicleCamera> ().height = -0.3f;
			mc.GetComponent<VehicleCamera> ().Angle = 10.74f;
			mc.GetComponent<VehicleCamera> ().yRotation = -237.98f;
			timesClick = 5;
		} else if (timesClick == 5)
		{
			mc.GetComponent<VehicleCamera> ().distance = 10.7f;
			mc.GetComponent<VehicleCamera> ().height = 0.68f;
			mc.GetComponent<VehicleCamera> ().Angle = 8.44f;
			mc.GetComponent<VehicleCamera> ().yRotation = -180f;
			timesClick = 0;
		} else if (timesClick == 0)
		{
			mc.GetComponent<VehicleCamera> ().distance = 7.8f;
			mc.GetComponent<VehicleCamera> ().height = 0.68f;
			mc.GetComponent<VehicleCamera> ().Angle = 11.05f;
			mc.GetComponent<VehicleCamera> ().yRotation = 0f;
			timesClick = 1;
		}
	}
	
}
