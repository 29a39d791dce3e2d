// The scenes that the engine would load from its scene files, built in code with the engine stand-in's
// calls: "MainMenu" and "Level_0" .. "Level_19". Art is a blank placeholder.
using System;
using System.Linq;
using System.Reflection;
using MyNamespace;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Builds the game's scenes in code and registers each under its name in SceneManager.builders, so
/// that Engine.Load can run the matching builder after destroying the previous scene's unkept
/// objects. Each builder makes objects through the Make, Label and Tagged helpers, adds the game's
/// components and fills their public fields directly; private fields are reached through Set. Load
/// runs a builder with Engine's building flag set, so no Awake runs while a scene is being
/// assembled, and components are awoken only after the whole scene and all these references exist.
/// Objects passed to Engine.Prefab leave the scene and act only as templates held in the level's
/// asset arrays.
/// </summary>
public static class Scenes
{
	/// <summary>
	/// carNames and carPrices are parallel by index: menu vehicle i gets carNames[i] and
	/// carPrices[i], and LevelScene builds one player car prefab per carNames entry in the same
	/// order.
	/// </summary>
	static readonly string[] carNames = { "Hatchback", "Pickup", "Truck" };
	static readonly int[] carPrices = { 0, 500, 2000 };

	public static void Register()
	{
		SceneManager.builders["MainMenu"] = MainMenuScene;
		for (int level = 0; level < 20; level++)
		{
			// The loop variable is copied into a fresh local on each pass, and the lambda captures
			// that copy, so "Level_7" builds level 7; capturing level itself would give every
			// builder the one shared variable, which ends at 20.
			int number = level;
			SceneManager.builders["Level_" + level] = () => LevelScene(number);
		}
	}

	/// <summary>
	/// Parent is set before position, and Transform.parent keeps the world position, so x, y and z
	/// are world coordinates, not offsets from the parent: a child made at z -2 under a parent at z
	/// 5 ends at world z -2. An inactive object's components are not awoken until it is set active.
	/// </summary>
	static GameObject Make(string name, Transform parent = null, float x = 0, float y = 0, float z = 0, bool active = true)
	{
		var made = new GameObject(name);
		made.transform.parent = parent;
		made.transform.position = new Vector3(x, y, z);
		made.SetActive(active);
		return made;
	}

	/// <summary>
	/// The object's name and the text it shows are separate; the text defaults to empty.
	/// </summary>
	static Text Label(string name, Transform parent, string text = "", bool active = true)
	{
		Text label = Make(name, parent, active: active).AddComponent<Text>();
		label.text = text;
		return label;
	}

	/// <summary>
	/// Tagged objects always sit at y 0 and always get a Collider, so trigger messages sent through
	/// Engine.Contact hand the other side a non-null collider.
	/// </summary>
	static GameObject Tagged(string name, string tag, Transform parent = null, float x = 0, float z = 0)
	{
		GameObject made = Make(name, parent, x, 0, z);
		made.tag = tag;
		made.AddComponent<Collider>();
		return made;
	}

	/// <summary>Sets a private serialized field, as the engine's serializer does.</summary>
	static void Set(object target, string field, object value)
	{
		// Only non-public instance fields declared on the target's own runtime type are found;
		// with a misspelt name GetField returns null, SetValue then throws NullReferenceException,
		// and the exception escapes the scene build.
		target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(target, value);
	}

	/// <summary>
	/// Builds the settings block used by both the menu and every level: three controller image and
	/// button pairs, each on its own child "Controller0" to "Controller2", and one sound image and
	/// button; soundSprite holds sprites named SoundOn at index 0 and SoundOff at index 1.
	/// </summary>
	static ModeSetting Settings(Transform parent)
	{
		ModeSetting settings = Make("Settings", parent).AddComponent<ModeSetting>();
		settings.controllerImage = new Image[3];
		settings.controllerButton = new Button[3];
		for (int i = 0; i < 3; i++)
		{
			GameObject control = Make("Controller" + i, settings.transform);
			settings.controllerImage[i] = control.AddComponent<Image>();
			settings.controllerButton[i] = control.AddComponent<Button>();
		}
		GameObject sound = Make("Sound", settings.transform);
		settings.soundImage = sound.AddComponent<Image>();
		settings.soundButton = sound.AddComponent<Button>();
		settings.soundSprite = new[] { new Sprite { name = "SoundOn" }, new Sprite { name = "SoundOff" } };
		return settings;
	}

	static void MainMenuScene()
	{
		// Load destroys every object whose root was not kept before calling this builder, so an
		// active BGSound found here can only be one kept from an earlier load; the check stops a
		// return to the menu from adding a second music object.
		if (GameObject.Find("BGSound") == null)
		{
			GameObject music = Make("BGSound");
			music.AddComponent<AudioSource>().isPlaying = true;
			music.AddComponent<soundControll>();
		}
		Make("SceneLoader").AddComponent<bl_SceneLoader>();
		Transform canvas = Make("Canvas").transform;
		MainMenu menu = Make("MainMenu").AddComponent<MainMenu>();
		// The order of this array matters: index 0 (home), 1 (levels), 3 (low balance) and 4
		// (vehicles) are read back by position below. Only HomePanel starts at alpha 1; the others
		// start at alpha 0 but stay active objects.
		menu.panels = new[] { "HomePanel", "LevelPanel", "ExitPanel", "LowBalancePanel", "VehiclePanel" }.Select(name =>
		{
			GameObject panel = Make(name, canvas);
			panel.AddComponent<CanvasGroup>().alpha = name == "HomePanel" ? 1 : 0;
			panel.AddComponent<Animator>();
			return panel;
		}).ToArray();
		Transform home = menu.panels[0].transform, levels = menu.panels[1].transform, vehicles = menu.panels[4].transform;
		menu.PanelState.PanelState = new[] { true, false, false };
		menu.gameSelect.GameList = GameSelect.gameList.All;
		menu.menuSelect.menu = Make("Menu", home);
		Make("GameSelect", menu.menuSelect.menu.transform);
		menu.menuaction.LikeUs = "https://example.com/like";
		menu.menuaction.RateUs = "https://example.com/rate";
		menu.menuaction.MoreGame = "https://example.com/more";

		DifficultMode difficulty = menu._difficultMode;
		difficulty._difficultySlider = Make("DifficultySlider", home).AddComponent<Slider>();
		difficulty._difficltyText = new[] { Label("DifficultyText", home), Label("DifficultyTitle", home) };
		difficulty._difficultyColor = new[] { new Color(0, 1, 1), new Color(0, 1, 0), Color.yellow, new Color(1, 0, 0) };
		Settings(home);

		vehicleSelection select = menu.vehicleSelect;
		// Vehicles and VehicleTargets are root objects, not children of the canvas.
		select.vehicleList = Make("Vehicles");
		select.TargetPosition = Make("VehicleTargets");
		select.CameraTarget = Make("CameraTarget", null, 0, 2, -8);
		select.vehicleDistance = 5;
		select.CameraMoveSpeed = 0.1f;
		select.Info = new vehicleList[3];
		for (int i = 0; i < 3; i++)
		{
			// Every vehicle starts inactive, so its components are not awoken until something
			// activates it.
			GameObject vehicle = Make("Vehicle" + i, select.vehicleList.transform, active: false);
			GameObject info = Make("Info", vehicle.transform);
			info.AddComponent<vehicleSelectionInfoImageData>().TargetImage = new Sprite { name = carNames[i] + "Picture" };
			// The same details go on both the vehicle and its Info child, so a GetComponent on
			// either object gives identical values.
			foreach (GameObject holder in new[] { vehicle, info })
			{
				vehicleSelectionInfoDetailsData details = holder.AddComponent<vehicleSelectionInfoDetailsData>();
				details.Carname = carNames[i];
				details.GearType = i == 0 ? "MANUAL" : "AUTOMATIC";
				details.DriveMode = i == 2 ? "4WD" : "2WD";
				details.Desription = "Pulls the enemy car on a rope";
				details.balance = carPrices[i];
			}
			// Target i sits at world x = 5 * i (0, 5 and 10), the same spacing as vehicleDistance.
			Make("Target" + i, select.TargetPosition.transform, 5 * i);
			// 120 + 20 * i is added as integers before the text is appended, so i = 2 gives "160
			// KM/H", "200 HP" and price "2000".
			select.Info[i] = new vehicleList { speed = 120 + 20 * i + " KM/H", power = 100 + 50 * i + " HP", price = carPrices[i].ToString() };
		}
		select.carCoinText = Label("Coins", vehicles);
		select._carText = Label("CarName", vehicles);
		select._typeText = Label("GearType", vehicles);
		select._modeText = Label("DriveMode", vehicles);
		select._descText = Label("Description", vehicles);
		// The speed, power and price labels start out showing vehicle 0's values.
		select._speedText = Label("Speed", vehicles, select.Info[0].speed);
		select._powerText = Label("Power", vehicles, select.Info[0].power);
		select._priceText = Label("Price", vehicles, select.Info[0].price);
		select.DetailsImage = Make("DetailsImage", vehicles).AddComponent<Image>();
		// Buy starts hidden and Drive starts shown.
		select.BuyGameObj = Make("Buy", vehicles, active: false);
		select.DriveGameObj = Make("Drive", vehicles);

		levelSelection levelSelect = menu.levelSelect;
		Transform selection = Make("LevelSelection", levels).transform;
		Label("Title0", Make("Titles", selection).transform, "CHOOSE A LEVEL");
		levelSelect.LevelSelectionPanelContainer = Make("Layouts", selection);
		// Unlike Make, this object gets a RectTransform through the constructor's component list.
		// It is parented afterwards with no position set, so it stays at the world origin.
		var layout = new GameObject("Layout0", typeof(RectTransform));
		layout.transform.parent = levelSelect.LevelSelectionPanelContainer.transform;
		LevelSelectionPanelData data = layout.AddComponent<LevelSelectionPanelData>();
		data.slideType = LevelSelectionPanelData.SlideType.FromLeft;
		data.rectDistance = 800;
		data.onScreenButton = 5;
		// Makes twenty buttons, "1_Bttn" to "20_Bttn". In child order, each holds Button (with its
		// Number label), Lock, Frame and BestTime.
		for (int i = 1; i <= 20; i++)
		{
			Transform levelButton = Make(i + "_Bttn", layout.transform).transform;
			GameObject button = Make("Button", levelButton);
			button.AddComponent<Button>();
			Label("Number", button.transform, i.ToString());
			Make("Lock", levelButton);
			Make("Frame", levelButton);
			Label("BestTime", levelButton);
		}
		levelSelect.smooth = 0.2f;
		levelSelect.totalButton = 3;

		// The alert and its BalanceSheet label are siblings on LowBalancePanel.
		Make("LowBalanceAlert", menu.panels[3].transform).AddComponent<LowBalanceAlert>().BalanceSheet = Label("BalanceSheet", menu.panels[3].transform);
		TouchControll touch = Make("TouchInput").AddComponent<TouchControll>();
		touch.mainMenu = menu;
		// The chained assignment sets both swipe thresholds to 100.
		touch.minSwipeDistX = touch.minSwipeDistY = 100;
	}

	/// <summary>
	/// level is used only to choose the parking type; everything else is the same for all twenty
	/// levels.
	/// </summary>
	static void LevelScene(int level)
	{
		Make("SceneLoader").AddComponent<bl_SceneLoader>();
		RCC_Camera carCamera = Make("RCCCamera").AddComponent<RCC_Camera>();
		RCC_MobileButtons mobileButtons = Make("MobileButtons").AddComponent<RCC_MobileButtons>();
		UltimateRope rope = Make("Rope").AddComponent<UltimateRope>();
		// The rope ends are children of Rope at world z -2 and -8, and chainStartEnd later holds
		// them start first.
		GameObject ropeStart = Make("RopeStart", rope.transform, 0, 0, -2), ropeEnd = Make("RopeEnd", rope.transform, 0, 0, -8);
		var props = new LevelProps
		{
			_PlayersPosition = Make("PlayerSpawns"), _EnemyPostion = Make("EnemySpawns"),
			_LevelAssetsPosition = Make("PropSpawns"), _ParkingAssetsPosition = Make("ParkingSpawns"),
		};
		// Each spawn root gets exactly one child point: P0 at the origin, E0 at (0,0,-10), A0 at
		// (8,0,10) and S0 at (0,0,30).
		Make("P0", props._PlayersPosition.transform);
		Make("E0", props._EnemyPostion.transform, 0, 0, -10);
		Make("A0", props._LevelAssetsPosition.transform, 8, 0, 10);
		Make("S0", props._ParkingAssetsPosition.transform, 0, 0, 30);

		// Both effects become prefabs at once, so they leave the scene and none of their
		// components run; they serve only as templates handed to Explosion and to the star
		// collection.
		GameObject explosionFx = Engine.Prefab(Make("ExplosionFX")), starFx = Engine.Prefab(Make("StarFX"));
		// Builds one player prefab per car name, three in all. Prefab is applied only after all
		// parts are added, because it recurses through the children present at that moment.
		props._Players = carNames.Select(name =>
		{
			GameObject car = Tagged("Car", "Player");
			car.AddComponent<Rigidbody>();
			car.AddComponent<RCC_CarControllerV3>();
			car.AddComponent<CarGameplay>();
			Explosion explosion = car.AddComponent<Explosion>();
			explosion.DisabledObject = new[] { Make("Body", car.transform) };
			explosion.ExplosiveObject = new[] { Make("Hood", car.transform, 0, 1, 2), Make("Door", car.transform, 1, 1, 0), Make("Trunk", car.transform, 0, 1, -2) };
			explosion.ExplosionFx = explosionFx;
			Make("CargoParent", car.transform, 0, 1, -1);
			Make("CargoPoint", car.transform, 0, 1.5f, -1);
			return Engine.Prefab(car);
		}).ToArray();
		GameObject enemy = Tagged("Enemy", "Enemy");
		enemy.AddComponent<RCC_CarControllerV3>();
		// The enemy's AI controller starts disabled.
		enemy.AddComponent<RCC_AICarController>().enabled = false;
		props._Enemy = new[] { Engine.Prefab(enemy) };
		// Repeat puts one prefab into all 20 slots, so every index refers to the same object, not
		// to twenty copies.
		props._LevelAssets = Enumerable.Repeat(Engine.Prefab(Make("Props")), 20).ToArray();
		GameObject spot = Make("ParkingSpot");
		spot.AddComponent<Collider>();
		// Only level 3 (scene "Level_3") gets the one-time parking type; every other level gets
		// triggerParking.
		spot.AddComponent<ParkingTrigger>()._parkingType = level == 3 ? ParkingTrigger.ParkingType.oneTimeTriggerParking : ParkingTrigger.ParkingType.triggerParking;
		props._ParkingAssets = new[] { Engine.Prefab(spot) };
		GameObject cargo = Make("Cargo");
		// TotalCargo and remainCargo start at 3, equal to the three boxes made below, and
		// CargoParent is the cargo root itself.
		cargo.AddComponent<ContainerController>().containerData = new ContainerData { TotalCargo = 3, remainCargo = 3, TargetPercentage = 60, CargoParent = cargo.transform };
		Tagged("Container", "Container", cargo.transform);
		for (int i = 1; i <= 3; i++)
			Tagged("Box" + i, "Untagged", cargo.transform, i - 2).AddComponent<ObjectFall>();
		// As with _LevelAssets, the same single prefab fills all 20 slots.
		props._Cargo = Enumerable.Repeat(Engine.Prefab(cargo), 20).ToArray();

		GameObject manager = Make("GAME_MANAGER");
		manager.AddComponent<GamePlay>();
		GameAssets assets = manager.AddComponent<GameAssets>();
		LevelUI ui = manager.AddComponent<LevelUI>();
		PlayerFlow flow = manager.AddComponent<PlayerFlow>();
		// The crowd AudioSource lives on its own root object, not on GAME_MANAGER.
		manager.AddComponent<SoundManager>().CrowdCheer = Make("Crowd").AddComponent<AudioSource>();
		manager.AddComponent<AD>();
		assets.levelData = new LevelData { loadAssetsPermission = new LoadAssets { Player = true, Enemy = true, LevelAsset = true, ParkingAsset = true, Cargo = true } };
		assets._levelProps = props;
		assets.CamM = new CameraManager { rrcCam = carCamera };
		assets.rope = rope;
		assets.chainStartEnd = new[] { ropeStart, ropeEnd };
		// Twenty flags that are true at odd indices: index 0 is false, 1 true, 2 false and 19
		// true.
		assets.levelProps = Enumerable.Range(0, 20).Select(i => i % 2 == 1).ToArray();
		// Two targets to collect, matching the two Star objects placed further down.
		flow.checkTargetAchived = new CurrentTotalCollection { TotalCollectionTarget = 2, RemainingTargets = 2, TriggerFX = starFx };

		Settings(manager.transform);
		Transform canvas = Make("Canvas", manager.transform).transform;
		// A shorthand for a panel under the level's canvas; below, only OnScreenPanel and
		// OnScreenUI start active.
		Func<string, bool, GameObject> panel = (name, active) => Make(name, canvas, active: active);
		ui.levelStateManager = new LevelStateManager
		{
			PausePanel = panel("PausePanel", false), LevelCompletePanel = panel("LevelCompletePanel", false),
			LevelFailedPanel = panel("LevelFailedPanel", false), TimeUpPanel = panel("TimeUpPanel", false),
			GameCompletedPanel = panel("GameCompletedPanel", false), OnSreenPanel = panel("OnScreenPanel", true),
			OnScreenUI = panel("OnScreenUI", true), TutPanel = panel("TutPanel", false),
		};
		ui.rcc_MobileButtons = mobileButtons;
		// These four go through Set because they are private fields; the loop below reaches public
		// Text fields only.
		Set(ui, "LevelNumberField", Label("LevelTitle", canvas));
		Set(ui, "LevelBestTime", Label("LevelBestTime", canvas));
		Set(ui, "LevelDifficltyMode", Label("LevelMode", canvas));
		Set(ui, "MaxDistance", Label("Distance", canvas));
		Label("Timer", canvas).gameObject.AddComponent<timer>();
		// GetFields() without binding flags returns public fields only. Each one of type Text gets
		// a new label named after the field with all leading underscores removed, so a field
		// "__Score" gives a label "Score".
		foreach (FieldInfo field in typeof(LevelUI).GetFields().Where(f => f.FieldType == typeof(Text)))
			field.SetValue(ui, Label(field.Name.TrimStart('_'), canvas));
		ParkingAcurate accuracy = Make("ParkingAccuracy", canvas).AddComponent<ParkingAcurate>();
		// The accuracy label starts inactive, and ParkingAcurate.toggleVisible switches it.
		accuracy.accuracyText = Label("Accuracy", accuracy.transform, active: false);

		for (int i = 1; i <= 2; i++)
			Tagged("Star" + i, "Star", null, 3 * i, 10);
		Tagged("Obstacle", "Collision", null, -4, 15);
		Tagged("Stopper", "Stopper", null, 4, 20).AddComponent<Animator>();
		Tagged("TheEnd", "THE END", null, 0, 40);
		GameObject road = Make("Road");
		road.AddComponent<Renderer>();
		road.AddComponent<textureOffset>();
		GameObject lookCamera = Make("LookCamera", null, 0, 10, -10);
		LookAt look = lookCamera.AddComponent<LookAt>();
		lookCamera.AddComponent<CameraShake>();
		// GetChild(0) is P0, so PlayerSpawns must already have that child, made above, or this
		// throws. The target is the spawn point object, not a spawned car.
		look.target = props._PlayersPosition.transform.GetChild(0);
		look.MainCam = Make("MainCamera").transform;
		Make("FinishFlag").AddComponent<AnimationComplete>();
	}
}
