/*
 * Shows the current level's mission briefing as typewriter text, then fades out and loads the
 * gameplay scene when OK is pressed. Start reads LevelNo from PlayerPrefs and, after a short
 * delay, Starter picks that level's text. It hands the text to a self-restarting coroutine chain
 * that appends one character per step. Update keeps moving the fade panel's alpha toward opaque or
 * transparent depending on isFade, which StartFade toggles on a timer.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System;

public class AnimSceneController : MonoBehaviour {

	public GameObject mainCamera;
	public GameObject missionPanel;
	public GameObject fadePanel;
	public GameObject loadingPanel;

	public Text missionText;
	public string mission1;

	public AudioClip clip;
	public AudioClip btnPress;

	private int lvlNo;
	public bool isMissionTyping;
	public bool isFade;

	/// <summary>
	/// Inspector-editable RGBA components for a day colour and a night colour; each set is declared
	/// in r, b, g, a order.
	/// </summary>
	[Serializable]
	public class AmbientColors {
		
		public ColorDay colorDay;
		public ColorNight colorNight;

		[Serializable]
		public class ColorDay
		{
			public float r1;
			public float b1;
			public float g1;
			public float a1;
		}

		[Serializable]
		public class ColorNight
		{
			public float r2;
			public float b2;
			public float g2;
			public float a2;
		}

	}

	void Awake()
	{
		// Mode is forced to 0 just before it is read, so only the Mode 0 branch can run; that
		// branch logs levels 3, 4, 7 and 8 as Day1 and every other level as Day2.
		PlayerPrefs.SetInt ("Mode",0);
		lvlNo = PlayerPrefs.GetInt ("LevelNo");

		if (PlayerPrefs.GetInt ("Mode") == 1) {
		} else if (PlayerPrefs.GetInt ("Mode") == 0) {
			if (lvlNo == 3 || lvlNo == 4 || lvlNo == 7 || lvlNo == 8) {
				Debug.Log ("Day1 :" + lvlNo);
			} else {
				Debug.Log ("Day2 :" + lvlNo);
			}
		}
	}

	void Start () {

		lvlNo = PlayerPrefs.GetInt ("LevelNo");
		lateStarter ();
		StartCoroutine(StarterWait());
	}

	void lateStarter()
	{
		// WaitForSeconds runs on scaled time, so if timeScale were left at 0 the 0.75 s delay in
		// StarterWait would never finish.
		Time.timeScale = 1f;
	}
		
	IEnumerator StarterWait()
	{
		yield return new WaitForSeconds (0.75f);
		Starter();
	}

	/// <summary>
	/// Only LevelNo values 1 to 9 start typing; any other value shows the panel and text object but
	/// leaves them empty.
	/// </summary>
	public void Starter()
	{
		missionPanel.SetActive(true);
		missionText.gameObject.SetActive(true);

		lvlNo = PlayerPrefs.GetInt ("LevelNo");
		if (lvlNo == 1)
		{
			mission1 = "Level 1 :\r\nPick Mr. Swiss( tourist) from shopping mall and drop him in the factory area safely, some enemies are behind him, you have to kill them\r\nReward 500 Points.";
			StartMissionMessage (0.1f, mission1);
		}
		if (lvlNo == 2)
		{
			mission1 = "Level 2 :\r\nClear the factory area from criminals...!!\r\nReward 200 Points.";
			StartMissionMessage (0.1f, mission1);
		}
		if (lvlNo == 3)
		{
			mission1 = "Level 3 :\r\nClear the factory area from criminals, the have special guns and tanks...!!\r\nReward 500 Points.";
			StartMissionMessage (0.1f, mission1);
		}
		if (lvlNo == 4)
		{
			mission1 = "Level 4 :\r\nSome robbers hide 5 gold boxes in jungle at different places, find these gold boxes...!!\r\nReward 800 Points.";
			StartMissionMessage (0.1f, mission1);
		}
		if (lvlNo == 5)
		{
			mission1 = "Level 5 :\r\nSome cannibals with special weapons gidnapped some people kill all cannibals to rescue people...!!\r\nReward 600 Points.";
			StartMissionMessage (0.1f, mission1);
		}
		if (lvlNo == 6)
		{
			mission1 = "Level 6 :\r\nKill all the enemies near the iceland before tourists came there...!!\r\nReward 200 Points.";
			StartMissionMessage (0.1f, mission1);
		}
		if (lvlNo == 7)
		{
			mission1 = "Level 7 :\r\nDiffuse 5 bombs planted in jungle by some enemies,before they get exploded...!!\r\nReward 200 Points.";
			StartMissionMessage (0.1f, mission1);
		}
		if (lvlNo == 8) 
		{
			mission1 = "Level 8 :\r\nEnemies have switched on the misile, which is about to be fired on the city. you have to reach there in time and swith off the misile after killing the enemies.\r\nReward 200 Points.";
			StartMissionMessage (0.1f, mission1);
		}
		if (lvlNo == 9)
		{
			mission1 = "Level 9 :\r\nDestroy all enemy tanks to complete this mission...!!\r\nReward 200 Points.";
			StartMissionMessage (0.1f, mission1);
		}
	}

	//For Mission Terminal Text Animation
	private int typedChars;

	/// <summary>
	/// Stopping all coroutines first ends any earlier typing chain, and a running StartFade, so two
	/// chains never append characters at the same time.
	/// </summary>
	public void StartMissionMessage(float showtime,string str)
	{
		StopAllCoroutines ();
		isMissionTyping = false;
		StartCoroutine (MissionCorutine (showtime,str));
	}

	/// <summary>
	/// Each instance waits t, plays the click, appends one character, then launches a fresh
	/// instance; the chain ends when a new instance finds isMissionTyping set. At 0.1 s per
	/// character, a 60-character message takes about 6 s.
	/// </summary>
	IEnumerator MissionCorutine(float t,string str)
	{
		if (!isMissionTyping) 
		{
			yield return new WaitForSeconds (t);
			GetComponent<AudioSource> ().PlayOneShot (clip);
			missionOne (str);
			StartCoroutine (MissionCorutine (t,str));
		}
	}

	/// <summary>
	/// Appends the character at index typedChars from mission1 and advances the index; once the
	/// index reaches the string length, it marks typing as finished instead of appending.
	/// </summary>
	public void missionOne(string st)
	{
		if (typedChars < st.Length)
		{
			missionText.text = missionText.text + mission1 [typedChars];
			typedChars++;
		}
		else
		{
			isMissionTyping = true;
		}
	}

	public void OnButtonOK()
	{
		GetComponent<AudioSource> ().PlayOneShot (btnPress);
		Time.timeScale = 1f;

		// This halts the typing chain; the fade started just below is a new coroutine and keeps
		// running.
		StopAllCoroutines ();

		missionText.text = string.Empty;
		missionPanel.SetActive (false);
		missionText.gameObject.SetActive (false);

		OnFade ();
		loadingPanel.SetActive (true);
		Application.LoadLevel ("Game_Play");
	}

	void Update()
	{
		if (isFade) 
		{
			// Alpha of a Unity Color runs from 0 to 1; it climbs by 0.075 each frame until it
			// reaches 1.
			if (fadePanel.transform.GetComponent<Image> ().color.a < 1) {
				Image fadeImage = fadePanel.transform.GetComponent<Image> ();
				fadeImage.color = fadeImage.color + new Color (0, 0, 0, 0.075f);
			}
		} 
		else 
		{
			// Fading out lowers alpha by 0.05 per frame, slower than the 0.075 rise, so clearing
			// from full opacity takes about 20 frames.
			if (fadePanel.transform.GetComponent<Image> ().color.a > 0) {
				Image fadeImage = fadePanel.transform.GetComponent<Image> ();
				fadeImage.color = fadeImage.color - new Color (0, 0, 0, 0.050f);
			}
		}
	}

	public void OnFade()
	{
		StartCoroutine (StartFade());
	}

	/// <summary>
	/// Holds isFade true for 0.55 s so Update raises alpha, about 14 frames from 0 at 0.075 each.
	/// It then lets alpha fall for 0.9 s before hiding the panel.
	/// </summary>
	IEnumerator StartFade()
	{
		fadePanel.gameObject.SetActive (true);
		isFade = true;
		yield return new WaitForSeconds (0.55f);
		isFade = false;
		yield return new WaitForSeconds (0.9f);
		fadePanel.gameObject.SetActive (false);
	}

}
