/*
 * Drives the level selection and briefing scenes through the Play helpers and checks their
 * results. Each test starts with Open or Example, which clear saved values, time and the log. It
 * then feeds in saved integers or command lines, runs the scene and checks stored progress, button
 * interactability, active objects, log lines and the loaded scene name.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Play;

public class MenuTests
{
	/// <summary>
	/// Each row gives the saved progress and the values expected after opening. For example, 0 and
	/// 0 become 1 and 1, and 12 and 7 become 9 and 3; the expected mission is not always the saved
	/// one, as 4 and 1 give 2.
	/// </summary>
	[Theory]
	[InlineData (0, 0, 1, 1)]
	[InlineData (4, 1, 4, 2)]
	[InlineData (6, 1, 6, 1)]
	[InlineData (8, 1, 8, 3)]
	[InlineData (12, 7, 9, 3)]
	public void SelectionKeepsProgressInRangeAndOpensItsButtons (int levelOpen, int missionOpen, int level, int mission)
	{
		Open ("Level_Selection", ("LevelOpen", levelOpen), ("MissionOpen", missionOpen));
		// Open runs the scene for half a second, and in that time exactly one interstitial ad line
		// is logged.
		Assert.Equal (1, Logged ("[ads] interstitial 1"));
		Assert.Equal (level, PlayerPrefs.GetInt ("LevelOpen"));
		Assert.Equal (mission, PlayerPrefs.GetInt ("MissionOpen"));
		// Only buttons Level1 up to the stored level are interactable, and the same holds for
		// Mission1 to Mission3.
		for (int n = 1; n <= 9; n++)
		{
			Assert.Equal (n <= level, Get<Button> ("Level" + n).interactable);
		}
		for (int n = 1; n <= 3; n++)
		{
			Assert.Equal (n <= mission, Get<Button> ("Mission" + n).interactable);
		}
	}

	[Fact]
	public void TheExampleRefusesUnusableButtonsAndTheWeaponShopsKeys ()
	{
		// On a fresh start only level 1 is open and weapon 5 is not bought, so those button
		// presses are refused. The pref commands are refused too, and only level 1, the OK button
		// and firing go through.
		Example ("OnBtnLevel 5", "onBtnMission 2", "OnBtnLevel 12", "pref WeaponBuyStatus5 1", "pref WeaponNo 7",
			"OnBtnLevel 1", "OnButtonOK", "wait 0.5", "SelectedWeapon 5", "PlayerFireDown", "wait 1.5");
		foreach (string button in new[] { "Level5", "Mission2", "Level12", "WeaponButton5" })
		{
			Assert.Equal (1, Logged ("the button " + button + " is not usable"));
		}
		foreach (string key in new[] { "WeaponBuyStatus5", "WeaponNo" })
		{
			Assert.Equal (1, Logged ("pref " + key + " refused: only the weapon shop and the weapon buttons write it"));
		}
		// Weapon0 stays active because both the WeaponNo write and WeaponButton5 were refused.
		Assert.True (Active ("Level1") && Active ("Weapon0") && !Active ("Weapon5"));
		Assert.Equal (1, Count ("Prefab_PlayerBullet_M92(Clone)"));
	}

	[Fact]
	public void MissionPanelOpensAndBackReturns ()
	{
		Open ("Level_Selection");
		LevelSelection selection = Get<LevelSelection> ("LevelSelection");
		selection.onBtnMission (2);
		Assert.True (Active ("MissionPanel2"));
		Assert.False (Active ("Scroll") || Active ("Buttons"));
		selection.OnBtnBackLevels ();
		Assert.False (Active ("MissionPanel2"));
		Assert.True (Active ("Scroll") && Active ("Buttons"));
	}

	[Fact]
	public void LevelButtonLoadsTheBriefingAndBackOrEscapeTheMainMenu ()
	{
		Open ("Level_Selection");
		Get<LevelSelection> ("LevelSelection").OnBtnLevel (3);
		Assert.Equal (3, PlayerPrefs.GetInt ("LevelNo"));
		Assert.True (Active ("Loading"));
		// One step lets the loading scene switch take effect.
		Host.Step ();
		Assert.Equal ("Objective_Scene", Host.SceneName);

		Open ("Level_Selection");
		Get<LevelSelection> ("LevelSelection").OnBtnBack ();
		Host.Step ();
		Assert.Equal ("Main_Menu", Host.SceneName);

		Open ("Level_Selection");
		Host.ReleaseKey (KeyCode.Escape);
		Host.Step ();
		Assert.Equal ("Main_Menu", Host.SceneName);
	}

	[Fact]
	public void BriefingTypesTheMissionThenOkLoadsGamePlay ()
	{
		Open ("Objective_Scene", ("LevelNo", 2));
		Assert.False (Active ("MissionPanel"));
		// With Open's 0.5 s, about 1.35 s have passed, and only "Level" has been typed so far.
		Host.Run (0.85f);
		Assert.Equal ("Level", Get<Text> ("MissionText").text);
		Assert.Equal ("typing", Get<AudioSource> ("AnimScene").lastPlayed.name);
		Get<AnimSceneController> ("AnimScene").OnButtonOK ();
		Assert.Equal ("", Get<Text> ("MissionText").text);
		Assert.True (Active ("LoadingPanel") && Active ("FadePanel"));
		Host.Step ();
		Assert.Equal ("Game_Play", Host.SceneName);
	}

	[Theory]
	[InlineData (0)]
	[InlineData (10)]
	public void BriefingOfALevelOutside1To9StaysEmpty (int level)
	{
		// Levels 0 and 10 fall outside 1 to 9, so the text stays empty even after 2.5 s.
		Open ("Objective_Scene", ("LevelNo", level));
		Host.Run (2);
		Assert.True (Active ("MissionText"));
		Assert.Equal ("", Get<Text> ("MissionText").text);
	}

	[Fact]
	public void SmoothFollowStaysBehindItsTargetAndCameraTargetSwitchesEvery3s ()
	{
		Open ("Objective_Scene", ("LevelNo", 1));
		SmoothFollow follow = Get<SmoothFollow> ("MainCamera");
		Host.Run (2);
		// z is compared to one decimal place; the view direction is compared to two.
		Assert.Equal (-10, follow.transform.position.z, 1);
		Assert.Equal (0, Vector3.Distance (follow.transform.forward, (Find ("CamTarget1").transform.position - follow.transform.position).normalized), 2);
		follow.target = null;
		// 0.5 + 2 + 0.6 gives 3.1 s, just past the 3 s switch.
		Host.Run (0.6f);
		Assert.Contains (follow.target.name, new[] { "CamTarget1", "CamTarget2" });
		Transform spotlight = Find ("Spotlight").transform;
		Assert.Equal (0, Vector3.Distance (spotlight.forward, (Find ("CamTarget2").transform.position - spotlight.position).normalized), 2);
	}
}
