/*
 * Builds scenes in code. Build maps a scene name to one of two builders. Obj makes a named object,
 * Add puts one component on a new object of its own, and Panel, Away, Item and Body wrap setups
 * that recur. Components are wired together by assigning their public fields directly. Every level
 * name gets the same layout, and the names given here are the ones that command lines pass to
 * Find, so renaming an object changes which commands reach it.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Builds in code the scenes that the scripts load by name, with the objects, names, tags, layers
/// and Inspector fields that the scripts use. Art and sounds are blank placeholders.
/// </summary>
public static class Scenes
{
	/// <summary>
	/// Start position of every object made by Away.
	/// </summary>
	static readonly Vector3 Hidden = new Vector3(0, 3000, 0);

	public static void Build(string scene)
	{
		switch (scene) {
		case "menu": Menu(); break;
		// Four scene names share one layout. Any other name prints a message and builds nothing.
		case "GoatMap": case "GoatMapFree": case "level2": case "level3": Level(); break;
		default: Console.WriteLine("no scene " + scene); break;
		}
	}

	static GameObject Obj(string name, Transform parent = null)
	{
		GameObject go = new GameObject(name);
		// The local position is zeroed after parenting so a child starts at its parent's origin.
		// An object without a parent keeps its default position.
		if (parent != null) {
			go.transform.parent = parent;
			go.transform.localPosition = Vector3.zero;
		}
		return go;
	}

	/// <summary>
	/// Each call makes a new object carrying only this component. The new() constraint lets stub
	/// types such as Renderer be added directly.
	/// </summary>
	static T Add<T>(string name, Transform parent = null) where T : Component, new()
	{
		return Obj(name, parent).AddComponent<T>();
	}

	static UILabel Label(string name, Transform parent = null) { return Add<UILabel>(name, parent); }
	static Collider Button(string name) { return Add<BoxCollider>(name); }
	static AudioClip[] Clips(string name) { return new[] { new AudioClip(name) }; }

	/// <summary>
	/// A UIPanel and a TweenAlpha on one object. TweenAlpha.alpha falls back to the UIPanel when
	/// there is no UILabel, so the tween drives this panel's alpha. An alpha of 1 starts it shown
	/// and 0 hidden.
	/// </summary>
	static TweenAlpha Panel(string name, float alpha)
	{
		GameObject go = Obj(name);
		go.AddComponent<UIPanel>().alpha = alpha;
		return go.AddComponent<TweenAlpha>();
	}

	static Transform Away(string name)
	{
		Transform t = Obj(name).transform;
		t.localPosition = Hidden;
		return t;
	}

	/// <summary>
	/// Layer, position, Rigidbody and BoxCollider come before T. This builder uses layer 0 for mess
	/// items, 10 for people and 12 for vehicles.
	/// </summary>
	static T Body<T>(string name, Vector3 position, int layer = 0) where T : Component, new()
	{
		GameObject go = Obj(name);
		go.layer = layer;
		go.transform.position = position;
		go.AddComponent<Rigidbody>();
		go.AddComponent<BoxCollider>();
		return go.AddComponent<T>();
	}

	static void Menu()
	{
		// One pair of clips is shared by the level chooser and the shop.
		AudioClip error = new AudioClip("error"), cash = new AudioClip("cash");
		ChooseLevel levels = Add<ChooseLevel>("ChooseLevel");
		levels.Level4UnlockRequirements = Label("Level4UnlockRequirements");
		levels.errorSound = error;
		levels.cashSound = cash;
		levels.LockedSound = new AudioClip("locked");
		levels.UnlockRequirements = Label("UnlockRequirements");
		levels.Progress = Label("Progress");
		levels.MainPanelTween = Panel("MainPanel", 1);
		levels.LoadingPanelTween = Panel("LoadingPanel", 0);
		levels.BuyFull = Obj("BuyFull");
		levels.Popup = Panel("Popup", 0);
		levels.PopupBuyFull = Away("PopupBuyFull");
		levels.PopupButtonMission = Button("PopupMissionButton");
		levels.PopupButtonFreePlay = Button("PopupFreePlayButton");
		levels.NoCashPopup = Away("NoCashPopup");
		levels.BuyGemsPopup = Away("BuyGemsPopup");
		levels.LockedMission = Away("LockedMission");
		levels.level1Button = Button("Level1Button");
		levels.level2Button = Button("Level2Button");
		levels.level3Button = Button("Level3Button");
		levels.level4Button = Button("Level4Button");
		levels.ClosePopup = Button("ClosePopupButton");
		levels.BackButton = Add<EasyButton>("BackButton");
		levels.UnlockLevelsPrice = Label("UnlockLevelsPrice");
		levels.FreeLocksButtons = Away("FreeLocksButtons");
		levels.Level2Texture = Add<UITexture>("Level2Texture");
		levels.Level3Texture = Add<UITexture>("Level3Texture");
		levels.Level4Texture = Add<UITexture>("Level4Texture");
		levels.BuyGemsPanel = Obj("BuyGemsPanel");

		GoatCustomization customization = Add<GoatCustomization>("GoatCustomization");
		customization.MoneyLabel = Label("MoneyTotal");
		customization.GemsLabel = Label("GemsTotal");
		customization.NoCoinsPanel = Obj("NoCoinsPanel");
		// Once inactive, GameObject.Find skips this panel, so a command reaches it only through
		// the fallback over Host.sceneObjects.
		customization.NoCoinsPanel.SetActive(false);

		BuyStuffPanel shop = Add<BuyStuffPanel>("Shop");
		shop.ErrorSound = error;
		shop.CashSound = cash;
		shop.GoatCustomization = customization;
		// Each call fills both the button field and its state label, through the out argument.
		shop.BuyRemoveAds = Item("RemoveAds", out shop.BuyRemoveAds_EquipState);
		shop.BuyGold = Item("Gold", out shop.BuyGold_EquipState);
		shop.BuyPoints = Item("Points", out shop.BuyPoints_EquipState);
		shop.BuyUnlockAllLevels = Item("UnlockAllLevels", out shop.BuyUnlockAllLevels_EquipState);
		shop.BuyDiscoGoat = Item("DiscoGoat", out shop.BuyDiscoGoat_EquipState);
		shop.BuyInfiniteGravityGun = Item("InfiniteGravityGun", out shop.BuyInfiniteGravityGun_EquipState);
		shop.BuyFlappyGoat = Item("FlappyGoat", out shop.BuyFlappyGoat_EquipState);
		shop.BuyGiantGoat = Item("GiantGoat", out shop.BuyGiantGoat_EquipState);
		shop.BuyAdditionalTime = Item("AdditionalTime", out shop.BuyAdditionalTime_EquipState);
		shop.AdditionalTimeValue = Label("AdditionalTimeValue");
		shop.GoldMultiplierTexture = Add<UITexture>("GoldMultiplier");
		shop.PointMultiplierTexture = Add<UITexture>("PointMultiplier");
		shop.GoldMultiplier_X3 = new Texture2D(1, 1);
		shop.PointMultiplier_X3 = new Texture2D(1, 1);
		shop.BuyHat = Obj("BuyHatButton");
		shop.HatValue = Label("HatPrice");
		shop.HatName = Label("HatName");
		shop.HatPosition = Obj("HatPosition").transform;
		// Hats and prices are parallel arrays, so cap costs 5 and bunny 100. The loop follows
		// hats.Length, so a missing price would throw and an extra one is ignored.
		string[] hats = { "cap", "winter", "army", "cowboy", "russian", "magician", "santa", "rasta", "bunny" };
		int[] prices = { 5, 10, 15, 20, 25, 30, 50, 80, 100 };
		shop.Hats = new HatInfo[hats.Length];
		for (int i = 0; i < hats.Length; i++) {
			// Each hat is its own object at Hidden, holding only its price.
			shop.Hats[i] = Away(hats[i]).gameObject.AddComponent<HatInfo>();
			shop.Hats[i].HatPrice_GEMS = prices[i];
		}
	}

	/// <summary>A shop button with its "Gems" price and "Buy" children, and its state label.</summary>
	static Transform Item(string name, out UILabel state)
	{
		// Item("Gold") makes BuyGold with children Gems and Buy, and a separate top-level
		// GoldState label. Every item has children with those same two names, so finding "Gems" by
		// name reaches only the first.
		Transform item = Obj("Buy" + name).transform;
		Label("Gems", item);
		Label("Buy", item).text = "Buy";
		state = Label(name + "State");
		return item;
	}

	static void Level()
	{
		GameObject goat = Obj("GOAT");
		goat.tag = "Player";
		// The player object gets the Player tag and layer 8, along with a body, a collider and a
		// skinned renderer.
		goat.layer = 8;
		goat.AddComponent<Rigidbody>();
		goat.AddComponent<BoxCollider>();
		goat.AddComponent<SkinnedMeshRenderer>();
		goat.AddComponent<SetColorFromPrefs>();
		goat.AddComponent<MoveCamera3rdPerson>();
		Attack attack = goat.AddComponent<Attack>();
		attack.gravityGun = Add<GravityGun>("GravityGun", goat.transform);
		attack.gravityGun.available = true;
		// The gun's collider is kept in a local so the vehicle controller can be given it further
		// down.
		Collider gun = attack.gravityGun.gameObject.AddComponent<BoxCollider>();

		GameObject shadow = Obj("GoatShadow");
		Projector projector = shadow.AddComponent<Projector>();
		shadow.AddComponent<shadowSize>();
		// The shadow projector follows the goat's transform. The same projector is later handed to
		// the quality settings object.
		shadow.AddComponent<FollowPoint>().target = goat.transform;

		Camera mainCamera = Add<Camera>("MainCamera");
		mainCamera.transform.position = new Vector3(0, 3, -6);
		FollowCamera follow = mainCamera.gameObject.AddComponent<FollowCamera>();
		follow.target = goat;
		follow.damping = 3;
		// The listener is a child of the main camera, so it sits at the camera's origin. The
		// vehicle controller gets it as AudioListenerObject.
		Transform listener = Obj("AudioListener", mainCamera.transform).transform;
		Camera vehicleCamera = Add<Camera>("VehicleCamera");
		CamSmoothFollow smoothFollow = vehicleCamera.gameObject.AddComponent<CamSmoothFollow>();
		CameraCullingMask quality = Add<CameraCullingMask>("Quality");
		// Both cameras are listed so the quality object reaches the main and vehicle cameras
		// alike.
		quality.cameras = new List<Camera> { mainCamera, vehicleCamera };
		quality.shadowProjector = projector;
		Add<correctPosition>("SmoothedPosition");

		PointController points = Add<PointController>("PointController");
		AudioSource music = points.gameObject.AddComponent<AudioSource>();
		music.clip = new AudioClip("music");
		// Music starts while the scene is built, so show reports it playing from the first frame.
		music.Play();
		points.mainText = Label("MainText");
		points.labels = new UILabel[4];
		for (int i = 0; i < points.labels.Length; i++) {
			points.labels[i] = Label("PointsLabel" + (i + 1));
			// Each of the four score labels gets its own TweenPosition.
			points.labels[i].gameObject.AddComponent<TweenPosition>();
		}
		points.TotalPoints = Label("TotalPoints");
		points.woodSounds = Clips("wood");
		points.metalSounds = Clips("metal");
		points.barrelSounds = Clips("barrel");
		points.stoneSounds = Clips("stone");
		points.humanSounds = Clips("human");
		points.elephantSounds = Clips("elephant");
		points.vehicleNotification = new AudioClip("vehicle");
		points.JoyStick = Add<EasyJoystick>("Joystick");
		points.Jump = Add<EasyButton>("JumpButton");
		points.revive = Add<EasyButton>("ReviveButton");
		points.Timer = Label("Timer");
		points.TimerBackground = Add<UISprite>("TimerBackground");
		points.CurrentGold = Label("CurrentGold");
		points.CurrentGems = Label("CurrentGems");
		// Hidden at the start, like the pause panel below.
		points.RecordPopup = Panel("RecordPopup", 0);
		points.ClosePopup = Button("CloseRecordButton");
		points.ShareFacebook = Button("ShareFacebookButton");
		points.ShareTwitter = Button("ShareTwitterButton");
		points.RecordPopupValue = Label("RecordValue");
		points.PauseButton = Add<EasyButton>("PauseButton");
		points.MissionButton = Add<EasyButton>("MissionButton");
		points.PausePanel = Add<UIPanel>("PausePanel");
		points.PausePanel.alpha = 0;
		points.RestartButton = Button("RestartButton");
		points.MainMenuButton = Button("MainMenuButton");
		points.ClosePausePopupButton = Button("ClosePauseButton");
		points.ClosePausePopupButton.gameObject.AddComponent<UISprite>();
		// The pause menu buttons start with their colliders disabled.
		points.RestartButton.enabled = points.MainMenuButton.enabled = points.ClosePausePopupButton.enabled = false;

		string[] mess = { "Barrel", "Crate", "Bench", "Lamp", "Sign", "Bin", "Cart", "Hay", "Tyre", "Pot", "Statue" };
		// Parallel to mess: index i gives the sound material of mess[i]. Both arrays hold 11
		// entries.
		PointController.materialType[] materials = { PointController.materialType.barrel, PointController.materialType.wood, PointController.materialType.wood, PointController.materialType.metal, PointController.materialType.metal, PointController.materialType.metal, PointController.materialType.wood, PointController.materialType.wood, PointController.materialType.stone, PointController.materialType.stone, PointController.materialType.stone };
		for (int i = 0; i < mess.Length; i++) {
			// Item i sits at x = 5i, z = 30 and is worth 10(i + 1). Barrel, for example, is at x 0
			// and worth 10, while Statue is at x 50 and worth 110.
			Points item = Body<Points>(mess[i], new Vector3(5 * i, 0, 30));
			item.PointsForMess = 10 * (i + 1);
			item.soundOnCollision = materials[i];
		}
		MissionController mission = Add<MissionController>("MissionController");
		// The mission object starts inactive.
		mission.gameObject.SetActive(false);
		// Twelve goals: three Apples at index 0, then one of each mess object at indices 1 to 11.
		// Lengthening mess without enlarging these arrays would overrun them.
		mission.goalObjects = new string[12];
		mission.goalCounts = new int[12];
		mission.goalObjects[0] = "Apple";
		mission.goalCounts[0] = 3;
		for (int i = 0; i < mess.Length; i++) {
			mission.goalObjects[i + 1] = mess[i];
			mission.goalCounts[i + 1] = 1;
		}
		points.MC = mission;

		Collectibles apple = Add<Collectibles>("Apple");
		// The apple is a trigger that stays after touching and can be touched again.
		apple.gameObject.AddComponent<BoxCollider>().isTrigger = true;
		apple.destroyOnTouch = false;
		apple.singleTouch = false;
		apple.soundOnCollision = PointController.materialType.wood;
		Collectibles balloon = Add<Collectibles>("Balloon");
		balloon.gameObject.AddComponent<BoxCollider>().isTrigger = true;
		balloon.soundOnCollision = PointController.materialType.woman;
		balloon.customMethod = true;
		// The balloon names a method to call on the point controller's object.
		balloon.target = points.gameObject;
		balloon.functionName = "balloonPeople";
		Collectibles gem = Add<Collectibles>("Gem");
		gem.gameObject.AddComponent<BoxCollider>().isTrigger = true;
		gem.NO_SOUND = true;
		gem.customMethod = true;
		// Unlike the balloon, the gem names a method but sets no target. It also plays no
		// collision sound and carries its own gem clip.
		gem.functionName = "addGem";
		gem.gameObject.AddComponent<GemScript>().GemSound = new AudioClip("gem");

		VehicleController vehicles = Add<VehicleController>("VehicleController");
		points.VC = vehicles;
		vehicles.MainGoat = goat.transform;
		vehicles.EnterVehicle = Add<EasyButton>("EnterVehicleButton");
		vehicles.MainJoystick = Add<EasyJoystick>("MainJoystick");
		// Each joystick's child script gets a reference to the controller, so input from both
		// sticks reaches it.
		vehicles.MainJoystick.gameObject.AddComponent<SendJoystickToParent>().VC = vehicles;
		vehicles.ShootButton = Add<EasyButton>("ShootButton");
		vehicles.Throttle = Add<EasyJoystick>("ThrottleJoystick");
		vehicles.Throttle.gameObject.AddComponent<SendJoystickThrottleToParent>().VC = vehicles;
		vehicles.gravityGun = gun;
		vehicles.HelicopterIcon = new Texture2D(1, 1);
		vehicles.CarIcon = new Texture2D(1, 1);
		vehicles.CatapultIcon = new Texture2D(1, 1);
		vehicles.VehicleCamera = vehicleCamera;
		vehicles.MainCamera = mainCamera;
		vehicles.vehicleNotification = points.vehicleNotification;
		vehicles.AudioListenerObject = listener;

		GameObject coolCar = Obj("CoolCar");
		// The car body and its parts start far below the level on a kinematic body, with their
		// control script disabled.
		coolCar.transform.position = new Vector3(0, -500, 0);
		coolCar.AddComponent<Rigidbody>().isKinematic = true;
		ChooseCarBody carBody = coolCar.AddComponent<ChooseCarBody>();
		carBody.JeepBody = new Renderer[3];
		// Three body renderers, then four wheel renderers, all children of CoolCar.
		for (int i = 0; i < 3; i++) carBody.JeepBody[i] = Add<Renderer>("JeepBody" + (i + 1), coolCar.transform);
		carBody.JeepWheels = new Renderer[4];
		for (int i = 0; i < 4; i++) carBody.JeepWheels[i] = Add<Renderer>("JeepWheel" + (i + 1), coolCar.transform);
		carBody.BodyColliders = new Collider[] { Add<BoxCollider>("CarCollider1", coolCar.transform), Add<BoxCollider>("CarCollider2", coolCar.transform) };
		CarControl carControl = coolCar.AddComponent<CarControl>();
		carControl.enabled = false;

		// The driveable car on layer 12, at x 20, mirroring the helicopter at x -20.
		CoolCarScript car = Body<CoolCarScript>("Car", new Vector3(20, 0, 0), 12);
		car.gameObject.AddComponent<AudioSource>();
		car.gameObject.AddComponent<vehicleType>().type = vehicleType.VehicleKind.Car;
		car.VC = vehicles;
		car.GoatDriver = Add<SkinnedMeshRenderer>("GoatDriver", coolCar.transform);
		car.startEngine = new AudioClip("car_start");
		car.carExplosion = new AudioClip("car_explosion");
		// Four gear ratios, from 100 down to 30.
		car.GearRatio = new float[] { 100, 60, 40, 30 };
		car.CameraPosition = Obj("CarCameraPosition", car.transform).transform;
		car.LookPosition = Obj("CarLookPosition", car.transform).transform;
		car.ShortPosition = Obj("CarShortPosition", car.transform).transform;
		car.cameraFollow = smoothFollow;
		car.carControll = carControl;
		// The centre-of-mass marker is a child of CoolCar, not of the Car body.
		car.COM = Obj("COM", coolCar.transform).transform;
		car.CoolCar = coolCar.transform;
		car.CarBodyType = ChooseCarBody.CarBodyType.Jeep;

		HelicopterScript helicopter = Body<HelicopterScript>("Helicopter", new Vector3(-20, 0, 0), 12);
		helicopter.gameObject.AddComponent<AudioSource>();
		helicopter.gameObject.AddComponent<vehicleType>().type = vehicleType.VehicleKind.Helicopter;
		helicopter.gameObject.AddComponent<HelicopterCollision>().VC = vehicles;
		helicopter.Helicopter = helicopter.rigidbody;
		helicopter.startEngine = new AudioClip("helicopter_start");
		helicopter.helicopterExplosion = new AudioClip("helicopter_explosion");
		helicopter.BigRotor = Obj("BigRotor", helicopter.transform).transform;
		helicopter.BackRotot = Obj("BackRotor", helicopter.transform).transform;
		helicopter.CameraPosition = Obj("HelicopterCameraPosition", helicopter.transform).transform;
		// The helicopter's camera point sits 4 up and 10 behind it, locally. The car's camera
		// points keep their parent's origin.
		helicopter.CameraPosition.localPosition = new Vector3(0, 4, -10);
		helicopter.LookPosition = Obj("HelicopterLookPosition", helicopter.transform).transform;
		helicopter.ShortPosition = Obj("HelicopterShortPosition", helicopter.transform).transform;
		// Car first, then helicopter.
		vehicles.VehicleTransforms = new Transform[] { car.transform, helicopter.transform };

		GameObject rock = Obj("Rock");
		// The rock carries only the indestructible tag and a collider.
		rock.tag = "indestructible";
		rock.AddComponent<BoxCollider>();

		iTweenPath taxiPath = Add<iTweenPath>("TaxiPath");
		taxiPath.pathName = "TaxiPath";
		taxiPath.nodes = new List<Vector3> { new Vector3(0, 0, 50), new Vector3(40, 0, 50), new Vector3(40, 0, 90) };
		CarTween taxi = Add<CarTween>("Taxi");
		// This string must equal taxiPath.pathName above, since the path is referred to only by
		// name.
		taxi.car_path = "TaxiPath";
		taxi.lap_time = 10;
		taxi.gameObject.AddComponent<BoxCollider>().isTrigger = true;
		taxi.gameObject.AddComponent<CartweenCollision>();

		FakeTweenPath busPath = Add<FakeTweenPath>("BusPath");
		busPath.tweenPoints = new List<Transform>();
		for (int i = 0; i < 4; i++) {
			Transform point = Obj("BusPoint" + (i + 1), busPath.transform).transform;
			// Four bus points at x -60, from z 0 to z 60 in steps of 20.
			point.position = new Vector3(-60, 0, 20 * i);
			busPath.tweenPoints.Add(point);
		}
		CarFakeTween bus = Add<CarFakeTween>("Bus");
		// The bus starts close to the first point, at BusPoint1 plus (2,0,1).
		bus.transform.position = new Vector3(-58, 0, 1);
		bus.gameObject.AddComponent<Rigidbody>();
		bus.fakePath = busPath;
		bus.speed = 10;
		CarRotation busBody = Add<CarRotation>("BusBody");
		// The body's collider and trigger script are on a separate object that follows the bus's
		// transform.
		busBody.followTransform = bus.transform;
		busBody.gameObject.AddComponent<BoxCollider>().isTrigger = true;
		busBody.gameObject.AddComponent<CartweenCollision>();

		HumanScript human = Body<HumanScript>("Human", new Vector3(10, 0, 10), 10);
		// The walking human is kinematic, and its walk clip plays from the start.
		human.rigidbody.isKinematic = true;
		human.gameObject.AddComponent<Animation>().clip = new AnimationClip("walk");
		human.animation.Play();
		// The two fighters stand one unit apart.
		Fight first = Fighter("Fighter1", new Vector3(20, 0, 10)), second = Fighter("Fighter2", new Vector3(21, 0, 10));
		// Each fighter's opponent is the other's BoxCollider, which Body added.
		first.opponent_fighter = second.GetComponent<BoxCollider>();
		second.opponent_fighter = first.GetComponent<BoxCollider>();

		CameraTrigger cameraTrigger = Add<CameraTrigger>("CameraTrigger");
		cameraTrigger.gameObject.AddComponent<BoxCollider>().isTrigger = true;
		cameraTrigger.car = car;

		FullVersionBuy fullVersion = Add<FullVersionBuy>("FullVersionBuy");
		fullVersion.fullButton = Obj("FullVersionButton");
		// The full-version button starts inactive.
		fullVersion.fullButton.SetActive(false);
		points.FreeFenceNColliders = Obj("FreeFence");
		// The fence collider is a child of the FreeFence object that the point controller holds,
		// and it points at the FullVersionBuy object.
		FreeCollider fence = Add<FreeCollider>("FenceCollider", points.FreeFenceNColliders.transform);
		fence.gameObject.AddComponent<BoxCollider>();
		fence.fullVersionBuy = fullVersion.gameObject;

		Add<SocialController>("SocialSender");
	}

	static Fight Fighter(string name, Vector3 position)
	{
		// Built through Body, so each fighter is also a HumanScript on layer 10 with a Rigidbody
		// and a BoxCollider.
		Fight fighter = Body<HumanScript>(name, position, 10).gameObject.AddComponent<Fight>();
		fighter.rigidbody.isKinematic = true;
		Animation animation = fighter.gameObject.AddComponent<Animation>();
		// The idle1 clip is only stored under its name. The fight clip is the one that plays, and
		// the stub's Animation marks itself playing only because a clip is set.
		animation.AddClip(new AnimationClip("idle1"), "idle1");
		animation.clip = new AnimationClip("fight");
		animation.Play();
		return fighter;
	}
}
