/*
 * Builds every scene's objects in code and registers each builder with Host, so a scene's index is
 * its place in Register. Each builder creates GameObjects through Make, which parents, positions
 * and activates them. It then adds components and fills the public fields the game scripts read,
 * linking objects by assignment. Builders run inside Host.Load after the previous scene's objects
 * are cleared. The new scripts get Awake on the next Step, and only once their object is active in
 * the hierarchy, so objects built inactive stay asleep until something activates them.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The scenes the scripts expect, in build order, built in code: plain GameObjects with the names,
/// tags, components and field links the scripts look up. Main_Menu is an empty placeholder.
/// </summary>
public static class Scenes
{
	public static void Register ()
	{
		// Main_Menu holds index 0 with no objects, so Level_Selection is 1, Objective_Scene 2 and
		// Game_Play 3; Application.LoadLevel by number depends on this order.
		Host.AddScene ("Main_Menu", () => { });
		Host.AddScene ("Level_Selection", LevelSelectionScene);
		Host.AddScene ("Objective_Scene", ObjectiveScene);
		Host.AddScene ("Game_Play", GamePlayScene);
	}

	/// <summary>
	/// The position is the parent's position at creation plus (x, y, z): Tank1 at (20, 0, 25) gets
	/// a health bar offset (0, 4, 0), which lands at (20, 4, 25).
	/// </summary>
	static GameObject Make (string name, GameObject parent = null, bool active = true, string tag = "Untagged", float x = 0, float y = 0, float z = 0)
	{
		GameObject o = new GameObject (name) { tag = tag };
		o.transform.SetParent (parent ? parent.transform : null);
		o.transform.position = new Vector3 (x, y, z) + (parent ? parent.transform.position : Vector3.zero);
		// Activation is set last, after parenting, so an inactive parent also makes its children
		// inactive in the hierarchy.
		o.SetActive (active);
		return o;
	}

	static GameObject MakeButton (string name, GameObject parent, bool interactable)
	{
		GameObject o = Make (name, parent);
		// Only interactable is set here; whether the button is enabled is left to the caller.
		o.AddComponent<Button> ().interactable = interactable;
		return o;
	}

	static Text MakeText (string name, GameObject parent, bool active = true)
	{
		return Make (name, parent, active).AddComponent<Text> ();
	}

	static AudioClip Clip (string name)
	{
		// A clip carries only a name, which is what show prints for it.
		return new AudioClip { name = name };
	}

	static void LevelSelectionScene ()
	{
		GameObject canvas = Make ("Canvas");
		LevelSelection selection = Make ("LevelSelection", canvas).AddComponent<LevelSelection> ();
		selection.gameObject.AddComponent<AudioSource> ();
		selection.bsound = Clip ("button");
		selection.loading = Make ("Loading", canvas, false);
		selection.bg = Make ("Bg", canvas);
		selection.scroll = Make ("Scroll", canvas);
		// All three mission buttons sit under Page1; Page2 and Page3 stay empty.
		GameObject page = Make ("Page1", selection.scroll);
		Make ("Page2", selection.scroll);
		Make ("Page3", selection.scroll);
		selection.buttons = Make ("Buttons", canvas);
		// Nine level buttons, Level1 to Level9, are all built non-interactable, so a tap on any of
		// them is refused until a script makes it interactable.
		selection.levelBtn = Enumerable.Range (1, 9).Select (n => MakeButton ("Level" + n, selection.buttons, false)).ToArray ();
		selection.missionBtnContent = Enumerable.Range (1, 3).Select (n => MakeButton ("Mission" + n, page, false)).ToArray ();
		foreach (GameObject button in selection.missionBtnContent)
		{
			// Mission buttons are also disabled, so a tap needs a script to both enable them and
			// make them interactable.
			button.GetComponent<Button> ().enabled = false;
		}
		selection.missionPanels = Enumerable.Range (1, 3).Select (n => Make ("MissionPanel" + n, canvas, false)).ToArray ();
	}

	static void ObjectiveScene ()
	{
		// The camera is tagged MainCamera and placed at (0, 5, -10).
		GameObject camera = Make ("MainCamera", null, true, "MainCamera", 0, 5, -10);
		camera.AddComponent<Camera> ();
		// CamTarget1 sits at the origin and CamTarget2 at (30, 0, 20); SmoothFollow, CameraTarget
		// and LookAtScript all get these same objects.
		GameObject[] targets = { Make ("CamTarget1"), Make ("CamTarget2", null, true, "Untagged", 30, 0, 20) };
		camera.AddComponent<SmoothFollow> ().target = targets[0].transform;
		CameraTarget cameraTarget = camera.AddComponent<CameraTarget> ();
		cameraTarget.targets = targets;
		cameraTarget.mc = camera;
		LookAtScript look = Make ("Spotlight", null, true, "Untagged", 0, 10, 0).AddComponent<LookAtScript> ();
		look.Target = targets;
		look.i = 1;

		GameObject canvas = Make ("Canvas");
		AnimSceneController briefing = Make ("AnimScene", canvas).AddComponent<AnimSceneController> ();
		briefing.gameObject.AddComponent<AudioSource> ();
		briefing.mainCamera = camera;
		// MissionText is inactive inside an inactive MissionPanel, so it shows only once both have
		// been activated.
		briefing.missionPanel = Make ("MissionPanel", canvas, false);
		briefing.missionText = MakeText ("MissionText", briefing.missionPanel, false);
		briefing.fadePanel = Make ("FadePanel", canvas, false);
		// The fade panel starts as fully transparent black.
		briefing.fadePanel.AddComponent<Image> ().color = new Color (0, 0, 0, 0);
		briefing.loadingPanel = Make ("LoadingPanel", canvas, false);
		briefing.clip = Clip ("typing");
		briefing.btnPress = Clip ("button");
	}

	static void GamePlayScene ()
	{
		GameObject canvas = Make ("Canvas");
		GameObject panels = Make ("allPanels", canvas);
		// These six panels are built in this order under allPanels, so child 1 is FailPanel and
		// child 2 is WinPanel, which the text fields further down rely on.
		foreach (string panel in new[] { "PausePanel", "FailPanel", "WinPanel", "CrashPanel", "RewardVideoPanel", "BonusPanel" })
		{
			Make (panel, panels, false);
		}
		GameObject allControls = Make ("PlayerAllControlles", canvas, false);
		GameObject gamePanel = Make ("gamePannel", canvas);
		GameObject gunControls = Make ("gunControlles", canvas, false);
		GameObject knifeControls = Make ("KnifeControlles", canvas, false);
		GameObject carControls = Make ("CarControls", canvas, false);
		GameObject otherControls = Make ("PlayerOtherControlles", canvas);
		Make ("KnifeButton", otherControls);
		Make ("GrenadeButton", otherControls, false);
		GameObject inApp = Make ("InAppPannel", canvas, false);
		GameObject minimap = Make ("MiniMap", canvas);
		MapCanvasController map = minimap.AddComponent<MapCanvasController> ();
		// Image fill defaults to 1, so the parking bar is set to start empty.
		Image parkingBar = Make ("ParkingBar", canvas, false).AddComponent<Image> ();
		parkingBar.fillAmount = 0;
		GameObject fade = Make ("FadeImg", canvas, false);
		fade.AddComponent<Animator> ();

		GameObject player = Make ("Player", null, true, "Player");
		player.AddComponent<Animator> ();
		player.AddComponent<CharacterController> ();
		HurdleDetection hurdles = player.AddComponent<HurdleDetection> ();
		hurdles.GameControls = allControls;
		hurdles.PlayerControls = carControls;
		hurdles.healthBar = Make ("PlayerHealthBar", canvas).AddComponent<Image> ();
		// CamRef sits at (0, 2, -1) and the bullet spawn at (0, 1.5, 1), both relative to the
		// Player at the origin.
		Make ("CamRef", player, true, "Untagged", 0, 2, -1);
		GameObject spawn = Make ("PlayerBulletSpawn", player, true, "Untagged", 0, 1.5f, 1);
		map.playerTransform = player.transform;

		GameObject camera = Make ("MainCamera", null, true, "MainCamera");
		camera.AddComponent<Camera> ();
		AudioSource cameraAudio = camera.AddComponent<AudioSource> ();
		camera.AddComponent<VehicleCamera> ();
		CameraTargetController cameraTargets = camera.AddComponent<CameraTargetController> ();
		cameraTargets.mcc = map;

		// Templates, as the engine's prefabs: outside the running scene until copied.
		GameObject prefabs = Make ("Prefabs", null, false);
		// Each template gets a Rigidbody and a BoxCollider and is named "Prefab_" plus its tag. It
		// is active itself but sits under the inactive Prefabs, so it is never
		// inactive-in-hierarchy-woken: no script on it gets Awake.
		System.Func<string, GameObject> template = tag => {
			GameObject o = Make ("Prefab_" + tag, prefabs, true, tag);
			o.AddComponent<Rigidbody> ();
			o.AddComponent<BoxCollider> ();
			return o;
		};

		// GameControllerUI first, so its Awake resets WeaponNo before GameController's turns that weapon on.
		GameObject controllerUI = Make ("GameControllerUI", null, true, "GameControllerUI");
		GamePlayUIController ui = controllerUI.AddComponent<GamePlayUIController> ();
		controllerUI.AddComponent<AudioSource> ();
		GameObject controller = Make ("GameController", null, true, "GameController");
		GamePlayController gpc = controller.AddComponent<GamePlayController> ();
		BulletController bullets = controller.AddComponent<BulletController> ();

		GameObject levels = Make ("levelObjects");
		// The ten levels lie 500 apart on x, with Level n at (n-1)*500 (Level3 at 1000). The
		// player positions and camera targets use the same spacing, so entry n of each array
		// belongs to level n.
		GameObject[] level = Enumerable.Range (1, 10).Select (n => Make ("Level" + n, levels, true, "Untagged", (n - 1) * 500)).ToArray ();
		GameObject positions = Make ("PlayerPositions"), levelTargets = Make ("LevelTargets");
		gpc.positions = Enumerable.Range (1, 10).Select (n => Make ("PlayerPosition" + n, positions, true, "Untagged", (n - 1) * 500)).ToArray ();
		cameraTargets.LevelsTargets = Enumerable.Range (1, 10).Select (n => Make ("LevelTarget" + n, levelTargets, true, "Untagged", (n - 1) * 500)).ToArray ();
		foreach (GameObject target in cameraTargets.LevelsTargets)
		{
			// Each level target gets a View child 2 units above it.
			Make (target.name + "View", target, true, "Untagged", 0, 2, 0);
		}

		GameObject tankBullet = template ("EnemyTankBullet");
		// The closure shares this counter, so tank names run on across all calls in order: Tank1–4
		// in level 1, Tank5–9 in level 3, then Tank10–15, 16–23, 24–29 and 30–35 in levels 2, 5, 6
		// and 8, 35 tanks in all.
		int tanks = 0;
		System.Action<GameObject, float, float> tank = (parent, x, z) => {
			GameObject o = Make ("Tank" + ++tanks, parent, true, "Untagged", x, 0, z);
			o.AddComponent<MapMarker> ();
			o.AddComponent<hoMove> ();
			o.AddComponent<BoxCollider> ();
			EnemyTankScript script = o.AddComponent<EnemyTankScript> ();
			script.gpc = gpc;
			script.speed = 40;
			script.enemyBullet = tankBullet;
			// Each tank gets a health bar 4 units up, an inactive Fire child, a bullet spawn at
			// (0, 2, 3) and a pointer at (0, 2, 10), all relative to the tank.
			GameObject bar = Make (o.name + "HealthBar", o, true, "Untagged", 0, 4, 0);
			script.enemyHealthbar = bar.AddComponent<Image> ();
			bar.AddComponent<CameraFacingBillBoard> ();
			script.fire = Make (o.name + "Fire", o, false);
			script.enemybulletSpawn = Make (o.name + "BulletSpawn", o, true, "Untagged", 0, 2, 3).transform;
			script.bulletPointer = Make (o.name + "Pointer", o, true, "Untagged", 0, 2, 10).transform;
		};

		// Level 1: four tanks near the start, Mr Swiss's pickup and drop zones.
		tank (level[0], 20, 25);
		tank (level[0], -25, 20);
		tank (level[0], 30, -10);
		tank (level[0], -15, -30);
		// The pickup zone is tagged PickMrSwissCarParking at (60, 0, 0), with a ParkingSpot child
		// 2 units along x.
		GameObject pickup = Make ("PickMrSwissCarParking", level[0], true, "PickMrSwissCarParking", 60, 0, 0);
		Make ("ParkingSpot", pickup, true, "Untagged", 2, 0, 0);
		pickup.AddComponent<BoxCollider> ();
		pickup.AddComponent<MapMarker> ();
		// The drop zone is built inactive and tagged DropSwissCarParking. This same object is
		// handed to both CarDetection.SwissDrop and GamePlayController.SwissDropParking.
		GameObject drop = Make ("SwissDropParking", level[0], false, "DropSwissCarParking", 150, 0, 50);
		Make ("DropSpot", drop, true, "Untagged", 2, 0, 0);
		drop.AddComponent<BoxCollider> ();
		drop.AddComponent<MapMarker> ();
		Make ("EnemyInfo", level[0], true, "Untagged", 100, 0, 0).AddComponent<BoxCollider> ();
		GameObject mrSwiss = Make ("MrSwiss", level[0], true, "Untagged", 60, 0, 5);
		// MrSwiss carries an hoMove that starts disabled.
		mrSwiss.AddComponent<hoMove> ().enabled = false;
		mrSwiss.AddComponent<Animator> ();

		// Level 2: the steel wall; level 3: five tanks and the bonus cars; level 8: the missile switch.
		gpc.SteelWallSupport = Make ("SteelWallSupport", level[1], true, "Untagged", 50, 0, 0);
		gpc.wallIndicator = Make ("wallIndicator", level[1], false, "Untagged", 50, 5, 0);
		for (int k = 0; k < 5; k++)
		{
			// Level 3's five tanks stand in a row at x = 30, 15, 0, -15 and -30, with z = 25.
			tank (level[2], 30 - 15 * k, 25);
		}
		// Levels 2, 6 and 8: six tanks each, level 5: eight, for their goals (Tank10 on).
		foreach (int n in new[] { 2, 5, 6, 8 })
		{
			// Six tanks are spaced 10 apart from x = 30 down to -20; level 5's eight tanks reach
			// -40.
			for (int k = 0; k < (n == 5 ? 8 : 6); k++)
			{
				tank (level[n - 1], 30 - 10 * k, 25);
			}
		}
		// The car group is inactive under Level3 at (1000, 0, -50), and its three bonus cars sit
		// at x = 1010, 1020 and 1030.
		gpc.breakableCars = Make ("breakableCars", level[2], false, "Untagged", 0, 0, -50);
		for (int k = 1; k <= 3; k++)
		{
			GameObject car = Make ("BonusCar" + k, gpc.breakableCars, true, "Untagged", 10 * k, 0, 0);
			car.AddComponent<BoxCollider> ();
			car.AddComponent<bonousMissionCars> ();
		}
		// The missile switch is built inactive at Level8's own position.
		gpc.missileOffTrigger = Make ("missileOffTrigger", level[7], false);

		// The van's tag PlayerVan is the one the bonus cars test in OnCollisionEnter; its car
		// controller starts disabled.
		GameObject van = Make ("PlayerVan", null, true, "PlayerVan", 5, 0, 5);
		Make ("Lights", van, false);
		GameObject door = Make ("RightDoor", van, true, "Untagged", 1, 0, 0);
		door.AddComponent<Animator> ();
		GameObject playerInCar = Make ("PlayerInCar", van, false);
		van.AddComponent<RCC_CarControllerV3> ().enabled = false;
		van.AddComponent<MapMarker> ();
		van.AddComponent<BoxCollider> ();
		CarDetection detection = van.AddComponent<CarDetection> ();
		detection.ParkingImg = parkingBar;
		detection.mrSwiss = mrSwiss;
		detection.SwissDrop = drop;
		detection.gpuic = ui;
		// CarTrigger is a root object at (3, 0, 5), not a child of the van.
		GameObject carTrigger = Make ("CarTrigger", null, true, "Untagged", 3, 0, 5);
		carTrigger.AddComponent<BoxCollider> ();

		// Nine weapons, Weapon0 to Weapon8, are made under the player, all active at build.
		gpc.Weapons = Enumerable.Range (0, 9).Select (k => Make ("Weapon" + k, player)).ToArray ();
		gpc.allPanels = panels;
		gpc.miniMapObjs = minimap;
		gpc.levelObjects = levels;
		gpc.gpuiScript = ui;
		gpc.failSound = Clip ("fail");
		gpc.winSound = Clip ("win");
		gpc.mainCamAudio = cameraAudio;
		// Points and time texts go under WinPanel, child 2, and the fail text under FailPanel,
		// child 1.
		gpc.pointsText = MakeText ("PointsText", panels.transform.GetChild (2).gameObject);
		gpc.timeText = MakeText ("TimeText", panels.transform.GetChild (2).gameObject);
		gpc.failText = MakeText ("FailText", panels.transform.GetChild (1).gameObject);
		gpc.SwissDropParking = drop;

		bullets.GSound = Clip ("knife");
		bullets.PlayerBullet_M92 = template ("PlayerBullet_M92");
		bullets.PlayerBullet_FlintockPistol = template ("PlayerBullet_FlintockPistol");
		bullets.PlayerBullet_Trabquilizer = template ("PlayerBullet_Trabquilizer");
		bullets.PlayerBullet_ACR = template ("PlayerBullet_ACR");
		bullets.PlayerBullet_SubMachineGun = template ("PlayerBullet_SubMachineGun");
		bullets.Grenade = template ("PlayerGrenade");
		bullets.PlayerBulletSpawn = spawn.transform;
		// Both of BulletController's player fields point to the same Player object.
		bullets.Player = bullets.player = player;
		bullets.FadeImg = fade;
		bullets.inCarButton = Make ("InCarButton", canvas);
		bullets.outCarButton = Make ("OutCarButton", canvas, false);
		bullets.playerInCar = playerInCar;
		bullets.CarTrigger = carTrigger;
		bullets.playerCar = van;
		bullets.rightDoor = door;

		ui.gunControlles = gunControls;
		ui.CarControls = carControls;
		ui.KnifeControlles = knifeControls;
		ui.InAppPannel = inApp;
		ui.PlayerAllControlles = allControls;
		ui.gamePannel = gamePanel;
		ui.PlayerOtherControlles = otherControls;
		ui.allPanels = panels;
		ui.miniMapObjs = minimap;
		ui.gpc = gpc;
		ui.tc = Make ("TimeController").AddComponent<TimeController> ();
		ui.insText = MakeText ("insText", canvas, false);
		ui.cashText = MakeText ("cashText", canvas);
		ui.btnPress = Clip ("button");
		// Eight weapon buttons, WeaponButton1 to WeaponButton8, are built interactable under the
		// inactive InAppPannel; "SelectedWeapon n" taps resolve to these.
		ui.WeaponsBtnsInGamplay = Enumerable.Range (1, 8).Select (n => MakeButton ("WeaponButton" + n, inApp, true)).ToArray ();
	}
}
