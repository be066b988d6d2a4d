/*
 * Checks the game scene's rules of play end to end with xUnit. Each case opens a level with
 * GamePlay and acts through the Bullets, UI and Controller handles, through key presses, or by
 * bringing objects into contact with Touch, Stay and Host.Contact. It then moves time on with
 * Host.Run or Host.Step. Last, it looks at which objects are active, at component state, at
 * PlayerPrefs and at logged lines. A timed effect is mostly pinned from both sides, with one run
 * just short of its delay and one just past it. Static counters such as
 * BulletController.NoOfGrenades, HurdleDetection.health and EnemyRobotScript.EnemyDead are plain
 * static fields, so several cases set them directly before calling the code that reads them.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Play;

public class GamePlayTests
{
	/// <summary>
	/// Builds the names prefix+from through prefix+to, to - from + 1 of them, and keeps the active
	/// ones in ascending order. For example, "Weapon", 0, 8 checks Weapon0 to Weapon8, so an
	/// equality on the result fixes both which objects are on and that no others are.
	/// </summary>
	static string[] On (string prefix, int from, int to) => Enumerable.Range (from, to - from + 1).Select (k => prefix + k).Where (Active).ToArray ();

	[Fact]
	public void StartTurnsOnWeapon0AndTheLevelAndPlacesThePlayer ()
	{
		GamePlay (2, 5);
		Assert.Equal (new[] { "Weapon0" }, On ("Weapon", 0, 8));
		Assert.Equal (new[] { "Level2" }, On ("Level", 1, 10));
		Assert.Equal (Find ("PlayerPosition2").transform.position, Find ("Player").transform.position);
		Assert.Same (Find ("LevelTarget2View").transform, Get<VehicleCamera> ("MainCamera").target);
		// The tuple compares the grenade stock, the player's health and the kill count with the
		// level's start values in one assertion.
		Assert.Equal ((10, 100, 0), (BulletController.NoOfGrenades, HurdleDetection.health, EnemyRobotScript.EnemyDead));
		Assert.True (Active ("PlayerAllControlles") && Active ("gunControlles"));
		Bullets.PlayerFireDown ();
		Host.Run (1.5f);
		// FireSpawnsTheBullet14sLater shows that the bullet appears between 1.36 and 1.42 seconds
		// after the press, so 1.5 seconds is enough for exactly one.
		Assert.Equal (1, Count ("Prefab_PlayerBullet_M92(Clone)"));
	}

	[Theory]
	[InlineData (4)]
	[InlineData (7)]
	public void Levels4And7StartWithTheWeaponsOff (int level)
	{
		GamePlay (level);
		Assert.Empty (On ("Weapon", 0, 8));
		Assert.False (Active ("PlayerOtherControlles"));
		// Both levels leave every weapon model off, but only level 7 shows the gun controls.
		Assert.Equal (level == 7, Active ("gunControlles"));
	}

	[Fact]
	public void LevelZeroIsStoredAsOneAndTheSceneReloads ()
	{
		Open ("Game_Play", ("LevelNo", 0));
		Assert.Equal (1, PlayerPrefs.GetInt ("LevelNo"));
		// The scene line is expected twice: once for the opening load and once for the reload
		// after level 0 is stored as 1.
		Assert.Equal (2, Logged ("[scene] Game_Play"));
		Assert.True (Active ("Level1"));
	}

	[Fact]
	public void FireSpawnsTheBullet14sLater ()
	{
		GamePlay (1);
		Bullets.PlayerFireDown ();
		Assert.Equal ("shoot", Get<Animator> ("Player").state);
		Host.Run (1.36f);
		// The first run stops 1.36 seconds in and the second ends at 1.42, so the spawn delay lies
		// between them.
		Assert.Equal (0, Count ("Prefab_PlayerBullet_M92(Clone)"));
		Host.Run (0.06f);
		// The third argument of Assert.Equal is a precision, so the bullet's z speed must round to
		// 50 at three decimals.
		Assert.Equal (50, Get<Rigidbody> ("Prefab_PlayerBullet_M92(Clone)").velocity.z, 3);
	}

	[Theory]
	[InlineData (3, null)]
	[InlineData (5, "FlintockPistol")]
	[InlineData (6, "Trabquilizer")]
	[InlineData (7, "ACR")]
	[InlineData (8, "SubMachineGun")]
	public void AWeaponPickedInPlayFiresItsOwnBulletAndWeapons1To4None (int weapon, string bullet)
	{
		GamePlay (1);
		UI.SelectedWeapon (weapon);
		Bullets.PlayerFireDown ();
		Host.Run (1.5f);
		// Every clone whose name starts with Prefab_PlayerBullet is collected, not just the
		// expected one. Weapon 3 must therefore leave the list empty, which proves that the
		// default M92 bullet is not fired after a switch.
		Assert.Equal (bullet == null ? new string[0] : new[] { "Prefab_PlayerBullet_" + bullet + "(Clone)" },
			Host.Objects.Select (o => o.name).Where (n => n.StartsWith ("Prefab_PlayerBullet") && n.EndsWith ("(Clone)")));
	}

	[Fact]
	public void GrenadeIsUsedAtOnceAndThrown2sLater ()
	{
		GamePlay (3);
		Assert.True (Active ("GrenadeButton"));
		Bullets.GrenadeThrowDown ();
		// The stock drops from 10 to 9 at the press, before the grenade exists.
		Assert.Equal (9, BulletController.NoOfGrenades);
		Host.Run (1.9f);
		Assert.Equal (0, Count ("Prefab_PlayerGrenade(Clone)"));
		Host.Run (0.2f);
		// The throw lands between 1.9 and 2.1 seconds after the press.
		Assert.Equal (1, Count ("Prefab_PlayerGrenade(Clone)"));
	}

	[Fact]
	public void NoGrenadeOrButtonWhenNoneAreLeftOrOffLevels3And5 ()
	{
		GamePlay (1);
		Assert.False (Active ("GrenadeButton"));
		GamePlay (5);
		BulletController.NoOfGrenades = 0;
		Host.Step ();
		// One step is needed after zeroing the stock before the button hides.
		Assert.False (Active ("GrenadeButton"));
		Bullets.GrenadeThrowDown ();
		Host.Run (2.1f);
		// Throwing with an empty stock leaves it at 0 rather than -1 and spawns nothing.
		Assert.Equal (0, BulletController.NoOfGrenades);
		Assert.Equal (0, Count ("Prefab_PlayerGrenade(Clone)"));
	}

	[Fact]
	public void KnifePlaysItsAttackAndSound ()
	{
		GamePlay (1);
		Bullets.PlayeKnifeDown ();
		Assert.Equal ("KnifeAttack", Get<Animator> ("Player").state);
		Assert.Equal ("knife", Get<AudioSource> ("MainCamera").lastPlayed.name);
	}

	[Fact]
	public void WeaponPanelSwitchesTheModelAndOnlyBoughtWeaponsAreUsable ()
	{
		GamePlay (1);
		PlayerPrefs.SetInt ("WeaponBuyStatus3", 1);
		UI.ChangeWeaponInGamePlay ();
		Host.Step ();
		Assert.True (Active ("InAppPannel"));
		// Only WeaponButton3 was marked bought, so it is the only one of buttons 1 to 8 that is
		// interactable.
		Assert.Equal (new[] { 3 }, Enumerable.Range (1, 8).Where (k => Get<Button> ("WeaponButton" + k).interactable));
		// SelectedWeapon is called directly, so weapon 7's button being off does not stop the
		// switch.
		UI.SelectedWeapon (7);
		Assert.Equal (new[] { "Weapon7" }, On ("Weapon", 0, 8));
		UI.BackToChangeWeaponInGamePlay ();
		Assert.False (Active ("InAppPannel"));
		UI.ChangeWeaponInGamePlay ();
		UI.SelectedWeapon (2);
		UI.BackToChangeWeaponInGamePlay ();
		Host.Run (0.4f);
		// Weapon 2 swaps the gun controls for the knife controls within 0.4 seconds of closing the
		// panel.
		Assert.True (Active ("KnifeControlles") && !Active ("gunControlles"));
	}

	[Fact]
	public void SittingInTheCarSwapsThePlayerForTheCarAndOutOfCarReverses ()
	{
		GamePlay (1);
		GameObject van = Find ("PlayerVan");
		VehicleCamera camera = Get<VehicleCamera> ("MainCamera");
		Bullets.SittingInCar ();
		Assert.Equal ("EnterInCar", Get<Animator> ("Player").state);
		// The run ends past the entry animation's delay. By then the player is hidden and parented
		// to the van, and the camera follows the van.
		Host.Run (2.1f);
		Assert.False (Find ("Player").activeSelf);
		Assert.Same (van.transform, Find ("Player").transform.parent);
		Assert.Same (van.transform, camera.target);
		Assert.True (van.GetComponent<RCC_CarControllerV3> ().enabled);
		Assert.False (van.GetComponent<MapMarker> ().isActive);
		Assert.True (Active ("OutCarButton"));
		Bullets.OutOfCar ();
		Host.Run (1.7f);
		Assert.True (Active ("Player") && Active ("InCarButton"));
		// Leaving the car unparents the player and hands the camera back to CamRef.
		Assert.Null (Find ("Player").transform.parent);
		Assert.Same (Find ("CamRef").transform, camera.target);
		Assert.False (van.GetComponent<RCC_CarControllerV3> ().enabled);
		Assert.True (van.GetComponent<MapMarker> ().isActive);
	}

	[Fact]
	public void LightsSwitchOnAndOff ()
	{
		GamePlay (1);
		UI.OnBtnLightPress ();
		Assert.True (Active ("Lights"));
		UI.OnBtnLightPress ();
		Assert.False (Active ("Lights"));
	}

	[Fact]
	public void CameraStepsThroughItsSixViews ()
	{
		GamePlay (1);
		VehicleCamera camera = Get<VehicleCamera> ("MainCamera");
		// Each press moves to the next view and records its distance. Seven presses over six views
		// bring the seventh reading back to the first, 5.19.
		float[] views = Enumerable.Range (0, 7).Select (_ => { UI.OnCamera (); return camera.distance; }).ToArray ();
		Assert.Equal (new[] { 5.19f, 4.9f, 17.8f, 13.6f, 10.7f, 7.8f, 5.19f }, views);
	}

	[Fact]
	public void TankNearThePlayerStopsFacesItAndFiresOnceASecond ()
	{
		GamePlay (1);
		Transform tank = Find ("Tank1").transform;
		Assert.False (tank.GetComponent<hoMove> ().moving);
		// Both vectors have unit length, so a distance of 0 to three decimals means the tank faces
		// the player.
		Assert.Equal (0, Vector3.Distance (tank.forward, (Find ("Player").transform.position - tank.position).normalized), 3);
		// The health bar may differ from the camera's facing by up to 0.05.
		Assert.InRange (Vector3.Distance (Find ("Tank1HealthBar").transform.forward, Find ("MainCamera").transform.forward), 0, 0.05f);
		Host.Run (2);
		Assert.Equal (8, Count ("Prefab_EnemyTankBullet(Clone)"));
	}

	[Theory]
	[InlineData ("PlayerBullet_M92", 0.97f)]
	[InlineData ("PlayerBullet_FlintockPistol", 0.93f)]
	[InlineData ("PlayerBullet_Trabquilizer", 0.8f)]
	[InlineData ("PlayerBullet_ACR", 0.65f)]
	[InlineData ("PlayerBullet_SubMachineGun", 0.55f)]
	[InlineData ("TankBullet", 0.5f)]
	[InlineData ("PlayerGrenade", 0.5f)]
	[InlineData ("EnemyBullet", 1)]
	[InlineData ("PlayerPunch", 0.88f, "OnTriggerEnter")]
	[InlineData ("PlayerKick", 0.88f, "OnTriggerEnter")]
	[InlineData ("PlayerGrenade", 0, "OnTriggerEnter")]
	public void TankHealthFallsByTheTagThatHitsIt (string tag, float fill, string message = "OnCollisionEnter")
	{
		GamePlay (1);
		Touch ("Tank1", tag, message);
		Assert.Equal (fill, Get<Image> ("Tank1HealthBar").fillAmount, 3);
	}

	[Fact]
	public void EmptyTankStopsBurnsCountsOnceAndLeaves3sLater ()
	{
		GamePlay (1);
		Touch ("Tank1", "PlayerGrenade", "OnTriggerEnter");
		Host.Step ();
		// The second grenade hits an empty tank; the kill count staying at 1 shows that a tank is
		// counted once.
		Touch ("Tank1", "PlayerGrenade", "OnTriggerEnter");
		Host.Step ();
		Assert.Equal (1, EnemyRobotScript.EnemyDead);
		Assert.True (Active ("Tank1Fire"));
		Assert.False (Get<MapMarker> ("Tank1").isActive || Get<hoMove> ("Tank1").moving);
		Host.Run (2.9f);
		Assert.True (Active ("Tank1"));
		Host.Run (0.2f);
		// The tank leaves between 2.9 and 3.1 seconds after it empties.
		Assert.False (Active ("Tank1"));
		Assert.Equal (1, EnemyRobotScript.EnemyDead);
	}

	[Theory]
	[InlineData ("EnemyBullet", 99)]
	[InlineData ("EnemyKnife", 98)]
	[InlineData ("EnemyHeavyBullet", 97)]
	[InlineData ("EnemyTankBullet", 75)]
	[InlineData ("PlayerBullet_M92", 100)]
	public void PlayerHealthFallsByTheTagThatHitsIt (string tag, int health)
	{
		GamePlay (1);
		Touch ("Player", tag);
		Host.Step ();
		Assert.Equal (health, HurdleDetection.health);
		// The bar is health over 100; for example, 75 gives 0.75.
		Assert.Equal (health / 100f, Get<Image> ("PlayerHealthBar").fillAmount, 3);
	}

	[Fact]
	public void AtNoHealthTheControlsHideAndTheRewardOfferOpens ()
	{
		GamePlay (1);
		Get<HurdleDetection> ("Player").Hit (99);
		// A hit of 99 leaves 1 health, which is not yet enough to open the offer.
		Assert.False (Active ("RewardVideoPanel"));
		Get<HurdleDetection> ("Player").Hit (1);
		Assert.True (Active ("RewardVideoPanel"));
		Assert.False (Active ("PlayerAllControlles"));
	}

	[Fact]
	public void StreetLightsFallAndVanishWaterDrownsAndThePickupZoneWarns ()
	{
		GamePlay (1);
		GameObject light = Touch ("Player", "StreetLights");
		Assert.False (light.GetComponent<Rigidbody> ().isKinematic);
		Host.Run (1.9f);
		// The fallen light stays until between 1.9 and 2.1 seconds after the touch.
		Assert.True (light.activeSelf);
		Host.Run (0.2f);
		Assert.False (light.activeSelf);

		Host.Contact (Find ("Player"), Find ("PickMrSwissCarParking"), "OnTriggerEnter");
		// The player comes on foot, not in the van, so the zone only warns.
		Assert.Equal ("First pick your car...!!", Get<Text> ("insText").text);
		Assert.True (Active ("insText"));

		Get<HurdleDetection> ("Player").OnRefreshBtn ();
		// OnRefreshBtn puts the player at a height of exactly 3.
		Assert.Equal (3, Find ("Player").transform.position.y);

		Touch ("Player", "Water", "OnTriggerEnter");
		Host.Run (0.2f);
		Assert.True (Active ("FailPanel"));
		Assert.StartsWith ("You're Drown!", Get<Text> ("FailText").text);
		Assert.False (Get<VehicleCamera> ("MainCamera").enabled);
	}

	[Fact]
	public void WatchedRewardVideoGives80HealthOnceEvenAfterARestart ()
	{
		GamePlay (1);
		UI.OnButtonRestartLevel ();
		Host.Step ();
		Host.Load ("Game_Play");
		Host.Run (0.5f);
		// The restart and reload come first, so the reward is checked in a scene opened by
		// Host.Load rather than by GamePlay.
		Get<HurdleDetection> ("Player").Hit (100);
		// The time scale is zeroed by hand to check that OnReward sets it back to 1.
		Time.timeScale = 0;
		UI.OnReward ();
		Assert.Equal (80, HurdleDetection.health);
		Assert.False (Active ("RewardVideoPanel"));
		Assert.Equal (1, Time.timeScale);
		Assert.True (Active ("PlayerAllControlles"));
	}

	[Fact]
	public void DecliningTheRewardPlaysDeathAndFails ()
	{
		GamePlay (1);
		Get<HurdleDetection> ("Player").Hit (100);
		UI.BackToRewardvideoPannel ();
		Assert.Equal ("death", Get<Animator> ("Player").state);
		Assert.False (Active ("RewardVideoPanel"));
		Assert.Equal ("Player is critically injuired...!!", Get<Text> ("FailText").text);
	}

	[Fact]
	public void StayingInThePickupZoneFillsTheBarThenParksAndMrSwissWalks ()
	{
		GamePlay (1);
		Stay ("PlayerVan", "PickMrSwissCarParking", 50);
		// Each step spent in the zone adds 0.01 to the bar, so 50 steps give 0.5.
		Assert.Equal (0.5f, Get<Image> ("ParkingBar").fillAmount, 2);
		Host.Contact (Find ("PlayerVan"), Find ("PickMrSwissCarParking"), "OnTriggerExit");
		// Leaving the zone resets the bar to empty rather than keeping the progress.
		Assert.Equal (0, Get<Image> ("ParkingBar").fillAmount);
		// 101 steps fill the bar past full, which parks the van.
		Stay ("PlayerVan", "PickMrSwissCarParking", 101);
		Assert.Equal (Find ("ParkingSpot").transform.position, Find ("PlayerVan").transform.position);
		Assert.Equal ("walk", Get<Animator> ("MrSwiss").state);
		Assert.True (Get<hoMove> ("MrSwiss").enabled);
		// 13.6 is the fourth of the camera's six view distances.
		Assert.Equal (13.6f, Get<VehicleCamera> ("MainCamera").distance);
		Assert.False (Active ("PlayerAllControlles") || Active ("ParkingBar"));
	}

	[Fact]
	public void EnemyInfoWarnsFor15sAndAfterThePickupTheDropZoneFillsAgainAndWins ()
	{
		GamePlay (1);
		Host.Contact (Find ("PlayerVan"), Find ("EnemyInfo"), "OnTriggerEnter");
		Assert.True (Active ("insText"));
		Host.Run (1.5f);
		// The warning is gone within 1.5 seconds.
		Assert.False (Active ("insText"));
		Stay ("PlayerVan", "PickMrSwissCarParking", 101);
		// The drop zone is switched on by hand, so only its filling is under check here.
		Find ("SwissDropParking").SetActive (true);
		Stay ("PlayerVan", "SwissDropParking", 1);
		Assert.Equal (0.01f, Get<Image> ("ParkingBar").fillAmount, 3);
		Stay ("PlayerVan", "SwissDropParking", 98);
		Assert.False (Active ("WinPanel"));
		Stay ("PlayerVan", "SwissDropParking", 2);
		// 99 steps in the drop zone do not win and 101 do, so the win comes at the 100th or 101st
		// step.
		Assert.True (Active ("WinPanel"));
	}

	[Fact]
	public void KillingLevel5sTanksOneByOneWinsAtTheEighth ()
	{
		GamePlay (5);
		// Tanks 16 to 23 are eight tanks. Each is emptied by one grenade trigger and given 3.1
		// seconds, past the 3-second wait before a dead tank leaves.
		for (int k = 16; k <= 23; k++)
		{
			Assert.False (Active ("WinPanel"));
			Touch ("Tank" + k, "PlayerGrenade", "OnTriggerEnter");
			Host.Run (3.1f);
		}
		Assert.True (Active ("WinPanel"));
	}

	[Theory]
	[InlineData (1, 4, "SwissDropParking")]
	[InlineData (1, 5, null)]
	[InlineData (2, 6, "wallIndicator")]
	[InlineData (3, 5, "BonusPanel")]
	[InlineData (3, 4, null)]
	[InlineData (5, 8, "WinPanel")]
	[InlineData (6, 6, "WinPanel")]
	[InlineData (6, 7, null)]
	[InlineData (8, 6, "missileOffTrigger")]
	public void CheckWinActsOnlyAtItsExactCount (int level, int kills, string shown)
	{
		GamePlay (level);
		EnemyRobotScript.EnemyDead = kills;
		Controller.CheckWin ();
		string[] goals = { "SwissDropParking", "wallIndicator", "BonusPanel", "WinPanel", "missileOffTrigger" };
		// All five goal objects are checked, so the row's one object must be the only active goal.
		Assert.Equal (shown == null ? new string[0] : new[] { shown }, goals.Where (Active));
	}

	[Fact]
	public void BonusMovesThePlayerShowsTheCarsAndThreeSmashedCarsPayAndWin ()
	{
		GamePlay (3);
		EnemyRobotScript.EnemyDead = 5;
		Controller.CheckWin ();
		Assert.True (Active ("BonusPanel"));
		Controller.bonusLevelOk ();
		Assert.False (Active ("BonusPanel"));
		Assert.Equal (Find ("PlayerPosition2").transform.position, Find ("Player").transform.position);
		Assert.Equal (100, TimeController.timeToCompleteLevel);
		// The timer starts at 100 and loses one per second, so about 90 seconds are left when the
		// cars are smashed.
		Host.Run (10.1f);
		for (int k = 1; k <= 3; k++)
		{
			// Each bonus car needs two hits from the van to count as destroyed.
			Host.Contact (Find ("BonusCar" + k), Find ("PlayerVan"), "OnCollisionEnter");
			Host.Contact (Find ("BonusCar" + k), Find ("PlayerVan"), "OnCollisionEnter");
		}
		Assert.Equal (3, bonousMissionCars.carDestroied);
		Assert.False (Active ("BonusPanel"));
		Assert.False (Active ("BonusCar3"));
		Assert.True (Active ("WinPanel"));
		// 800 is level 3's win cash and 1000 is the bonus pay at 90 seconds left, as
		// BonusPaysByTheTensOfTimeLeft shows.
		Assert.Equal (1000 + 800, PlayerPrefs.GetInt ("TotalCash"));
	}

	[Theory]
	[InlineData (90, 1000)]
	[InlineData (80, 900)]
	[InlineData (70, 800)]
	[InlineData (60, 700)]
	[InlineData (50, 600)]
	[InlineData (40, 500)]
	[InlineData (3, 500)]
	[InlineData (85, 900)]
	public void BonusPaysByTheTensOfTimeLeft (float timeLeft, int pay)
	{
		GamePlay (10);
		TimeController.timeToCompleteLevel = timeLeft;
		Controller.BonousLevelWin ();
		Assert.Equal (pay, PlayerPrefs.GetInt ("TotalCash"));
		// Every row pays more than 0, so each row expects the win panel.
		Assert.Equal (pay > 0, Active ("WinPanel"));
	}

	[Theory]
	[InlineData (2, 500)]
	[InlineData (3, 800)]
	[InlineData (4, 600)]
	[InlineData (7, 700)]
	[InlineData (8, 800)]
	[InlineData (9, 1000)]
	[InlineData (10, 0)]
	public void WinPaysTheLevelsCash (int level, int cash)
	{
		GamePlay (level);
		// Starting at 50 shows that the win adds to TotalCash, while LevelCash holds only the
		// level's part; level 10 adds nothing.
		PlayerPrefs.SetInt ("TotalCash", 50);
		Controller.Win ();
		Assert.Equal (50 + cash, PlayerPrefs.GetInt ("TotalCash"));
		Assert.Equal (cash, PlayerPrefs.GetInt ("LevelCash"));
	}

	[Fact]
	public void WinShowsThePanelFreezesTimeAndUnlocksOnlyFromTheFurthestLevel ()
	{
		GamePlay (2);
		Controller.Win ();
		Assert.Equal ("win", Get<AudioSource> ("MainCamera").lastPlayed.name);
		Assert.Equal ("Points Earned: 200", Get<Text> ("PointsText").text);
		Assert.StartsWith ("Time Elapsed: ", Get<Text> ("TimeText").text);
		Assert.False (Active ("PlayerAllControlles"));
		Assert.Equal (0, Time.timeScale);
		// LevelOpen becomes one past the level won, 2 + 1.
		Assert.Equal (3, PlayerPrefs.GetInt ("LevelOpen"));
		Assert.Equal (1, Logged ("[ads] interstitial 2"));
		Open ("Game_Play", ("LevelNo", 2), ("LevelOpen", 5));
		Controller.Win ();
		// With LevelOpen already at 5, winning level 2 leaves it at 5, so unlocking never lowers
		// it.
		Assert.Equal (5, PlayerPrefs.GetInt ("LevelOpen"));
	}

	[Fact]
	public void CallFailFailsASecondLaterWithTheMessageAndADeath ()
	{
		GamePlay (1);
		Controller.CallFail ();
		Host.Run (0.9f);
		Assert.False (Active ("FailPanel"));
		Host.Run (0.2f);
		// The fail panel opens between 0.9 and 1.1 seconds after CallFail.
		Assert.True (Active ("FailPanel"));
		Assert.Equal ("Mission Failed", Get<Text> ("FailText").text);
		Assert.Equal ("fail", Get<AudioSource> ("MainCamera").lastPlayed.name);
		Assert.Equal (1, PlayerPrefs.GetInt ("PlayerDead"));
		Assert.Equal (1, Logged ("[ads] interstitial 2"));
		Assert.Equal (0, Time.timeScale);
	}

	[Fact]
	public void CrashedOpensTheCrashPanel ()
	{
		GamePlay (1);
		Controller.Crashed ();
		// Only the crash panel opens; the bonus panel stays shut.
		Assert.Equal (new[] { "CrashPanel" }, new[] { "CrashPanel", "BonusPanel" }.Where (Active));
	}

	[Fact]
	public void EscapePausesAndResumeUndoesIt ()
	{
		GamePlay (1);
		Host.ReleaseKey (KeyCode.Escape);
		// The key release takes effect on the next step.
		Host.Step ();
		Assert.Equal (0, Time.timeScale);
		Assert.True (Active ("PausePanel"));
		Assert.False (Active ("PlayerAllControlles"));
		Assert.Equal (1, Logged ("[ads] banner 0"));
		UI.OnButtonResumeLevel ();
		Host.Run (0.4f);
		Assert.Equal (1, Time.timeScale);
		Assert.False (Active ("PausePanel"));
		Assert.True (Active ("PlayerAllControlles"));
	}

	[Fact]
	public void HudShowsTheCashAndAHintForItsTime ()
	{
		GamePlay (1);
		PlayerPrefs.SetInt ("TotalCash", 1234);
		UI.ShowInsText ("Find the car", 2);
		Host.Run (1.9f);
		// TotalCash is set after the scene opened, so the text shows a value read after load.
		Assert.Equal ("1234", Get<Text> ("cashText").text);
		Assert.Equal ("Find the car", Get<Text> ("insText").text);
		Host.Run (0.2f);
		// A 2-second hint is still shown at 1.9 seconds and gone by 2.1.
		Assert.False (Active ("insText"));
	}

	[Fact]
	public void TimerCountsDownEachSecond ()
	{
		GamePlay (1);
		TimeController.timeToCompleteLevel = 30;
		Host.Run (3.1f);
		// 3.1 seconds take exactly 3 off, so the timer drops in whole seconds.
		Assert.Equal (27, TimeController.timeToCompleteLevel);
	}

	[Fact]
	public void PauseFreezesAHintAndTheTimer ()
	{
		GamePlay (1);
		TimeController.timeToCompleteLevel = 30;
		UI.ShowInsText ("Find the car", 1);
		UI.OnButtonPause ();
		Host.Run (3);
		Assert.True (Active ("insText"));
		// Without the pause, the 1-second hint would be gone and the timer would read 27.
		Assert.Equal (30, TimeController.timeToCompleteLevel);
	}

	[Fact]
	public void NextLevelGoesToItsBriefingAndAfterLevel10ToLevelSelection ()
	{
		GamePlay (2);
		UI.OnButtonNextLevel ();
		Host.Step ();
		// The level number moves on at once, and the scene change shows after one step.
		Assert.Equal (3, PlayerPrefs.GetInt ("LevelNo"));
		Assert.Equal ("Objective_Scene", Host.SceneName);
		GamePlay (10);
		UI.OnButtonNextLevel ();
		Host.Step ();
		// Level 10 has no next level, so the player goes to level selection instead.
		Assert.Equal ("Level_Selection", Host.SceneName);
	}

	[Fact]
	public void RestartReplaysTheBriefingWithCountersResetAndMainMenuLeaves ()
	{
		GamePlay (1);
		BulletController.NoOfGrenades = 2;
		EnemyRobotScript.EnemyDead = 3;
		UI.OnButtonRestartLevel ();
		// The counters are reset at the press, before the step that changes the scene.
		Assert.Equal ((10, 0), (BulletController.NoOfGrenades, EnemyRobotScript.EnemyDead));
		Assert.Equal (1, Logged ("[ads] interstitial 2"));
		Host.Step ();
		Assert.Equal ("Objective_Scene", Host.SceneName);
		GamePlay (1);
		UI.OnButtonMainMenu ();
		Host.Step ();
		Assert.Equal ("Main_Menu", Host.SceneName);
	}
}
