/*
 * Runs the level-select menu. Awake requests an interstitial ad, clamps saved progress and makes
 * every level button visible. Each frame, Update re-reads progress, moves MissionOpen up as levels
 * are unlocked, and makes the first missionOpen and levelOpen buttons interactable. The button
 * handlers swap between the mission panels and the level list, or store LevelNo and load a scene.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelSelection : MonoBehaviour {
	public GameObject loading;
	public GameObject bg;
	public GameObject backBtn;
	public GameObject showNextBtn;
	public GameObject showPrevBtn;
	public GameObject scroll , buttons;
	public GameObject [] missionPanels;
	public GameObject [] missionBtnContent;
	public GameObject [] levelBtn;
	public int levelOpen;
	public int missionOpen;
	public AudioClip bsound;

	// Use this for initialization
	void Awake () 
	{
		// Consoli ADS
		ConsoliAds.Instance.ShowInterstitial(1);

		// Hides the third child of scroll at startup.
		scroll.transform.GetChild(2).gameObject.SetActive (false);
		for(int i=0; i<levelBtn.Length; i++)
		{
			levelBtn[i].SetActive(true);
		}

		// Keeps LevelOpen in 1..9, so a saved 0 becomes 1 and a saved 12 becomes 9. levelBtn needs
		// at least 9 entries.
		if(PlayerPrefs.GetInt("LevelOpen")<=0)
		{
			PlayerPrefs.SetInt("LevelOpen",1);
		}
		if(PlayerPrefs.GetInt("LevelOpen")>=10)
		{
			PlayerPrefs.SetInt("LevelOpen",9);
		}

		levelOpen= PlayerPrefs.GetInt("LevelOpen");


		// Keeps MissionOpen in 1..3, matching the indexes into missionBtnContent.
		if(PlayerPrefs.GetInt("MissionOpen")<=0)
		{
			PlayerPrefs.SetInt("MissionOpen",1);
		}
		if(PlayerPrefs.GetInt("MissionOpen")>=4)
		{
			PlayerPrefs.SetInt("MissionOpen",3);
		}

		missionOpen =PlayerPrefs.GetInt("MissionOpen");
		Debug.Log ("lvl:"+PlayerPrefs.GetInt("LevelOpen"));


	}
	void Start () 
	{
		Debug.Log ("Showing Selection ad.......!!");
	}

	// Update is called once per frame
	void Update() {

		// Re-read each frame so that changes made below take effect on the next frame.
		missionOpen  = PlayerPrefs.GetInt("MissionOpen");
		levelOpen  = PlayerPrefs.GetInt("LevelOpen");

		if(Input.GetKeyUp(KeyCode.Escape)&& Application.platform==RuntimePlatform.Android)
		{
			Application.LoadLevel("Main_Menu");
		}

		// Levels 4–5 set mission 2 and levels 7–8 set mission 3. With levelOpen of 4, the next
		// frame enables two mission buttons.
		if(levelOpen > 3 && levelOpen <6 )
		{
			PlayerPrefs.SetInt("MissionOpen",2);
		}

		else if(levelOpen > 6 && levelOpen <9 )
		{
			PlayerPrefs.SetInt("MissionOpen",3);	
		}

		for(int i=0; i< missionOpen; i++ )
		{
			missionBtnContent[i].transform.GetComponent<Button>().enabled = true;
			missionBtnContent[i].transform.GetComponent<Button>().interactable = true;
		}

		for(int i=0; i< levelOpen; i++ )
		{
			levelBtn[i].transform.GetComponent<Button>().interactable = true;
		}
	}

	public void OnBtnBack()
	{
		GetComponent<AudioSource>().PlayOneShot (bsound);
		Application.LoadLevel("Main_Menu");
	}

	public void OnBtnBackLevels()
	{
		GetComponent<AudioSource>().PlayOneShot (bsound);
		for(int i=0; i<missionPanels.Length; i++)
		{
			missionPanels[i].SetActive(false);
		}
		scroll.SetActive(true);
		buttons.SetActive(true);
	}

	public void onBtnMission(int missionNo)
	{
		GetComponent<AudioSource>().PlayOneShot (bsound);
		// missionNo is 1-based, so 1 opens missionPanels[0].
		missionPanels[missionNo-1].SetActive(true);
		scroll.SetActive(false);
		buttons.SetActive(false);
	}

	public void OnBtnLevel(int lvlNo)
	{
		GetComponent<AudioSource>().PlayOneShot (bsound);
		OnLoading();
		// HurdleDetection.Start reads this key in the loaded level.
		PlayerPrefs.SetInt("LevelNo",lvlNo );

		Application.LoadLevel("Objective_Scene");

	}
	public void OnLoading()
	{
		loading.gameObject.SetActive(true);
		bg.gameObject.SetActive(false);
	}

}
