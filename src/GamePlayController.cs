using System.Collections.Generic;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SocialPlatforms;

public class GamePlayController : MonoBehaviour
{
	public GameObject Player;
	int totalEnemies;
	public GameObject[] positions;
	public GameObject[] Weapons;
	int lvlNo;
	int unLockedLvl;
	public GameObject allPanels;
	public GameObject miniMapObjs;
	public GameObject levelObjects;
	public GamePlayUIController gpuiScript;
	
	public AudioClip failSound;
	public AudioClip winSound;
	public AudioSource mainCamAudio;
	
	public Text pointsText;//THE ON SCREEN POINTS TEXT
	public Text timeText;//THE ON SCREEN TIME TEXT
	public Text failText; //THE ON SCREEN fail TEXT
	int ntime;					//TIME
	float myTime;
	int coin;
	public static int transformToRobo;
	public static int carobotsTransported;
	public static int noOfTimesTruckDestroyed;
	
	//LEVEL OBJECTS
	
	public GameObject SwissDropParking;
	public GameObject SteelWallSupport;
	public GameObject wallIndicator; 
	
	public GameObject missileOffTrigger; 
	
	public GameObject breakableCars;
	
	public static float distance=0;   
	
	public static float percentHealth;
	public static float percentStars; 
	
	/// <summary>
	/// Hides any banner left from menus, activates only the saved weapon, then sets up the level.
	/// Runs before Start, so the level and player are ready before playerPos uses them.
	/// </summary>
	void Awake()
	{
		ConsoliAds.Instance.HideBanner ();
		foreach(GameObject nextWeaponInAwake in Weapons)//LOOP THROUGH EACH WEAPON
		{
			nextWeaponInAwake.SetActive(false);//DEACTIVATE THEM
			
			// Runs inside the loop, so each pass re-enables the chosen weapon; the last pass
			// leaves only index WeaponNo active. WeaponNo must be below Weapons.Length.
			Weapons[PlayerPrefs.GetInt("WeaponNo")].SetActive(true);//THE WEAPON WHOSE INDEX WE HAVE WILL GET ACTIVATED
		} 
		Starter ();
	}
	void Start()
	{
		playerPos ();
	}
	public void Starter()
	{
		lvlNo = PlayerPrefs.GetInt ("LevelNo");
		unLockedLvl = PlayerPrefs.GetInt ("LevelOpen");
		// A LevelNo of 0 means none was ever stored; it is saved as 1 and the scene reloaded. The
		// rest of this frame runs as level 1.
		if (lvlNo == 0) 
		{
			PlayerPrefs.SetInt("LevelNo",1);
			lvlNo = 1;
			Application.LoadLevel (Application.loadedLevel);
		}
		for(int i=0;i<levelObjects.transform.childCount;i++)
		{
			levelObjects.transform.GetChild(i).gameObject.SetActive(false);
		}
		// Children of levelObjects are ordered by level, so level N is child N-1. Needs childCount
		// >= lvlNo.
		levelObjects.transform.GetChild(lvlNo-1).gameObject.SetActive (true);
		Player  =  GameObject. FindGameObjectWithTag ( "Player" ) ;
		// Win, Failed, Crashed and BonusLevel leave timeScale at 0, so a reloaded scene must
		// restart time here.
		Time.timeScale = 1f;

	}
	void Update()
	{
			// Counts only while the UI flags play as started; ntime truncates, so 12.9 s shows as
			// 12.
			if(GamePlayUIController.isStart)
			{
			myTime = myTime + Time.deltaTime;
			
			ntime = (int)myTime;

			}
			// Per-level enemy counts, set again every frame. Levels outside 1-10 keep the last
			// value.
			if (lvlNo == 1) 
			{
				totalEnemies = 5;
			}
			else if (lvlNo == 2)
			{
				totalEnemies = 3;
			} 
			else if (lvlNo == 3 || lvlNo == 5) 
			{
				totalEnemies = 4;
			}
			else if (lvlNo == 4 || lvlNo == 6 || lvlNo == 8)
			{
				totalEnemies = 5;
			}
			else if (lvlNo == 7) 
			{
				totalEnemies = 6;
			}
			else if (lvlNo == 9) 
			{
				totalEnemies = 7;
			}
			else if (lvlNo == 10) 
			{
				totalEnemies = 8;
			}
	}
	
	/// <summary>
	/// Mission goals per level, keyed on the shared EnemyDead count. Each check uses ==, so a count
	/// that skips a target never fires it, and a count that stays on it fires again on each call.
	/// </summary>
	public void CheckWin()
	{
		if (lvlNo == 1 && EnemyRobotScript.EnemyDead == 4) 
		{
			SwissDropParking.SetActive (true);
		}
		
		if (lvlNo == 2 && EnemyRobotScript.EnemyDead == 6) 
		{
			gpuiScript.insText.text="Break the steel wall and collect stars...!!";
			SteelWallSupport.SetActive (false);
			wallIndicator.SetActive (true);
			
		}
		if (lvlNo == 3) 
		{
			// The prompt opens until bonusLevelOk shows the cars, whose smashes call CheckWin too.
			if(EnemyRobotScript.EnemyDead == 5 && !breakableCars.activeSelf)
			{
				BonusLevel ();
			}
			
			// Level 3 enters the bonus phase at 5 kills; the bonus win needs 3 destroyed cars.
			if (bonousMissionCars.carDestroied == 3) 
			{
				BonousLevelWin ();
			}
		}
		if (lvlNo == 5 && EnemyRobotScript.EnemyDead == 8) 
		{
			Win ();
		}
		if (lvlNo == 6 && EnemyRobotScript.EnemyDead == 6) 
		{
			Win ();
		}
		if (lvlNo == 8 && EnemyRobotScript.EnemyDead == 6)
		{
			
			missileOffTrigger.SetActive(true);//TURN ON HOVER CRAFT WAVE
		}
	}
	public void playerPos()
	{
		// positions follow the same level order as levelObjects: level N uses positions[N-1].
		Player.transform.position=positions[lvlNo - 1].transform.position; 
		Player.transform.rotation =  positions[lvlNo - 1].transform.rotation;
		 
	}
	public void BonusLevel()
	{
		// Child 5 of allPanels is the bonus prompt; time stops until bonusLevelOk.
		allPanels.transform.GetChild (5).gameObject.SetActive(true);
		Time.timeScale=0;
		
		gpuiScript.HideControls();
	}
	
	/// <summary>
	/// Moves the player to the spawn point of the level before this one, so lvlNo must be at least
	/// 2. Restores time and gives the bonus run 100 time units.
	/// </summary>
	public void bonusLevelOk()
	{
		//when ok is clicked and time will proceed and bonus level will start 
		//, destroy the car when it catches time to give bonus level
		Player. transform. position=positions[lvlNo-2].transform.position;
		allPanels.transform.GetChild (5).gameObject.SetActive(false);
		breakableCars.SetActive (true);
		Time.timeScale=1;
		TimeController.timeToCompleteLevel = 100f;
		gpuiScript.ShowControls();
		
	}
	
	/// <summary>
	/// Cash goes by the remaining time, in steps of ten: 90 or more gives 1000, down to 50-59 giving
	/// 600; less than 50 gives 500. Exactly one step pays and calls Win.
	/// </summary>
	public void BonousLevelWin()
	{
		if (TimeController.timeToCompleteLevel >= 90)
		{
			//logic for cash = 1000 stars
			PlayerPrefs.SetInt("TotalCash",PlayerPrefs.GetInt("TotalCash")+1000);
			
			PlayerPrefs.SetInt("LevelCash",PlayerPrefs.GetInt("LevelCash")+1000);
			Win();
		}
		else if (TimeController.timeToCompleteLevel >= 80)
		{
			PlayerPrefs.SetInt("TotalCash",PlayerPrefs.GetInt("TotalCash")+900);
			PlayerPrefs.SetInt("LevelCash",PlayerPrefs.GetInt("LevelCash")+900);
			Win();
		}
		else if (TimeController.timeToCompleteLevel >= 70)
		{
			PlayerPrefs.SetInt("TotalCash",PlayerPrefs.GetInt("TotalCash")+800);
			PlayerPrefs.SetInt("LevelCash",PlayerPrefs.GetInt("LevelCash")+800);
			Win();
		}
		else if (TimeController.timeToCompleteLevel >= 60)
		{
			PlayerPrefs.SetInt("TotalCash",PlayerPrefs.GetInt("TotalCash")+700);
			PlayerPrefs.SetInt("LevelCash",PlayerPrefs.GetInt("LevelCash")+700);
			Win();
		}
		else if (TimeController.timeToCompleteLevel >= 50)
		{
			PlayerPrefs.SetInt("TotalCash",PlayerPrefs.GetInt("TotalCash")+600);
			PlayerPrefs.SetInt("LevelCash",PlayerPrefs.GetInt("LevelCash")+600);
			Win();
		}
		else if (TimeController.timeToCompleteLevel < 50)
		{
			PlayerPrefs.SetInt("TotalCash",PlayerPrefs.GetInt("TotalCash")+500);
			PlayerPrefs.SetInt("LevelCash",PlayerPrefs.GetInt("LevelCash")+500);
			Win();
		}
		
	}
	/// <summary>
	/// Win adds its own per-level cash on top of any bonus already paid, so a level-3 bonus at 90
	/// pays 1000 + 800 = 1800. Levels 10 and above get none here.
	/// </summary>
	public void Win()
	{
		
		Debug.Log ("in win");
		mainCamAudio.Stop ();
		mainCamAudio.PlayOneShot (winSound); //WINNING MUSIC
		if (lvlNo == 1 || lvlNo == 2)
		{
			PlayerPrefs.SetInt("TotalCash",PlayerPrefs.GetInt("TotalCash")+500);
			PlayerPrefs.SetInt("LevelCash",PlayerPrefs.GetInt("LevelCash")+500);
		}
		if (lvlNo == 3)
		{
			PlayerPrefs.SetInt("TotalCash",PlayerPrefs.GetInt("TotalCash")+800);
			PlayerPrefs.SetInt("LevelCash",PlayerPrefs.GetInt("LevelCash")+800);
		}
		if (lvlNo == 4)
		{
			PlayerPrefs.SetInt("TotalCash",PlayerPrefs.GetInt("TotalCash")+600);
			PlayerPrefs.SetInt("LevelCash",PlayerPrefs.GetInt("LevelCash")+600);
		}
		if (lvlNo == 5 ||lvlNo == 6 || lvlNo == 7 )
		{
			PlayerPrefs.SetInt("TotalCash",PlayerPrefs.GetInt("TotalCash")+700);
			PlayerPrefs.SetInt("LevelCash",PlayerPrefs.GetInt("LevelCash")+700);
		}
		if (lvlNo == 8)
		{
			PlayerPrefs.SetInt("TotalCash",PlayerPrefs.GetInt("TotalCash")+800);
			PlayerPrefs.SetInt("LevelCash",PlayerPrefs.GetInt("LevelCash")+800);
		}
		if (lvlNo == 9)
		{
			PlayerPrefs.SetInt("TotalCash",PlayerPrefs.GetInt("TotalCash")+1000);
			PlayerPrefs.SetInt("LevelCash",PlayerPrefs.GetInt("LevelCash")+1000);
		}
		// Child 2 of allPanels is the win panel.
		allPanels.transform.GetChild (2).gameObject.SetActive (true);
		
		
		miniMapObjs.SetActive (false);
		
		pointsText.text = "Points Earned: " + 200;
		
		//HERE TIME CALC.
		timeText.text = "Time Elapsed: " + ntime.ToString() +" sec";

		
		gpuiScript.HideControls ();

		// Freezes play behind the win panel; Starter and OnButtonNextLevel restore timeScale.
		Time.timeScale = 0;
	
		// Raises LevelOpen by one only when the level just won is the furthest unlocked one;
		// replays of older levels leave it alone.
		if (lvlNo == unLockedLvl) //IF LVL IS UNLOCKED LVL
		{
			PlayerPrefs.SetInt ("LevelOpen", PlayerPrefs.GetInt ("LevelOpen") + 1); //THEN LATEST UNLOCKED LEVEL = current level + 1
		}
		// An ad failure must not stop the win flow; any exception is dropped.
		try{
			ConsoliAds.Instance.ShowInterstitial (2);
			
			Debug.Log ("Showing GpEnd ad at win.......!!");
		}
		catch{
		}
	}//END WIN
	
	public void CallFail()
	{
		StartCoroutine (WaitFail());
	}
	/// <summary>
	/// Waits one second of scaled time before Failed, so while timeScale is 0 the fail panel does
	/// not appear.
	/// </summary>
	IEnumerator WaitFail()
	{
		yield return new WaitForSeconds (1f);
		Failed ("Mission Failed");
	}
	
		/// <summary>
		/// Child 1 of allPanels is the fail panel. Each call adds one to PlayerDead, so calling
		/// twice counts two deaths.
		/// </summary>
		public void Failed (string msg)
		{
			Debug.Log ("in Fail");
				mainCamAudio.Stop ();
				mainCamAudio.PlayOneShot (failSound); //FAIL MUSIC
				failText.text = msg;
				allPanels.transform.GetChild (1).gameObject.SetActive (true);
				
				miniMapObjs.SetActive (false);
				gpuiScript.HideControls ();
				ConsoliAds.Instance.ShowInterstitial(2);
			
			Debug.Log ("Showing GpEnd ad at fail.......!!");
			Time.timeScale = 0;
			PlayerPrefs.SetInt("PlayerDead",PlayerPrefs.GetInt("PlayerDead")+1);
		}
	/// <summary>
	/// Child 3 of allPanels is the crash panel. Unlike Failed, Crashed does not add to PlayerDead.
	/// </summary>
	public void Crashed()
	{
		Debug.Log ("in Crash");
		mainCamAudio.Stop ();
		mainCamAudio.PlayOneShot (failSound); //FAIL MUSIC
		allPanels.transform.GetChild (3).gameObject.SetActive (true);
		gpuiScript.HideControls ();
		ConsoliAds.Instance.ShowInterstitial (2);
		Time.timeScale = 0;

		Debug.Log ("Showing GpEnd ad at crashed.......!!");
	}	
}
