// Stand-in for the scene and prefab files: the driving scene Game.
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static partial class Layouts {

	static void RegisterGame()
	{
		// SceneManager.Register is this stub's own, so loading Game runs BuildGame where Unity
		// would read a scene file.
		SceneManager.Register("Game", BuildGame);
	}

	static Texture2D Img(string name)
	{
		return (Texture2D)Resources.Load("img/" + name);
	}

	static AudioSource Sound(GameObject go)
	{
		AudioSource a = go.AddComponent<AudioSource>();
		a.playOnAwake = false;
		return a;
	}

	// A sensor or zone: a trigger box on a layer, with a tag.
	static GameObject Zone(string name, GameObject parent, Vector3 pos, Vector3 size, int layer = 0, string tag = "Untagged")
	{
		GameObject go = Obj(name, parent, pos);
		Box(go, size, true);
		go.layer = layer;
		go.tag = tag;
		return go;
	}

	static void BuildGame()
	{
		// ground: a terrain (CarPhysics' TerrainTexture) and the road the traffic cars follow (layer 15)
		TerrainData td = new TerrainData();
		td.size = new Vector3(3400, 600, 3400);
		td.alphamapResolution = 64;
		td.terrainLayers = new TerrainLayer[] { new TerrainLayer(), new TerrainLayer() };
		Obj("Terrain", null, new Vector3(-1700, 0, -1700)).AddComponent<Terrain>().terrainData = td;
		GameObject road = Obj("Road", null, new Vector3(0, -0.5f, 0));
		Box(road, new Vector3(3400, 1, 3400));
		road.layer = 15;

		// the player's car: the chosen car model inside, its wheels and smoke given to the RCC controller
		GameObject player = Obj("Player", null, new Vector3(0, 0.75f, 0));
		player.tag = "Player";
		player.layer = 8;
		Box(player, new Vector3(2, 1.4f, 4.4f));
		player.AddComponent<Rigidbody>().mass = 1200;
		RCC_CarControllerV3 rcc = player.AddComponent<RCC_CarControllerV3>();
		rcc.maxspeed = 200;
		CarPhysics cp = player.AddComponent<CarPhysics>();
		GameObject splash = Obj("Splash", player, default(Vector3), false);
		splash.AddComponent<ParticleSystem>();
		cp.heliSplash = splash.transform;
		// Resources.Load here gets the car from the builder registered under carModel/, not from a
		// prefab asset as in Unity; Config.CAR picks which one.
		CarInfo info = Object.Instantiate((GameObject)Resources.Load("carModel/Car" + Config.CAR), player.transform).GetComponent<CarInfo>();
		info.gameObject.name = "Model";
		CarInfoInGame inGame = player.AddComponent<CarInfoInGame>();
		inGame.ID = info.ID;
		inGame.BodyRenderer = info.BodyRenderer;
		inGame.matIndex = info.matIndex;
		rcc.wheelModels = info.wheels;
		rcc.wheelSmokes = new ParticleSystem[2];
		for (int i = 0; i < 2; i++)
			rcc.wheelSmokes[i] = Obj("WheelSmoke" + i, player, info.wheels[2 + i].localPosition).AddComponent<ParticleSystem>();
		foreach (System.Type t in new System.Type[] { typeof(MyPlayerManager), typeof(PlayerMove), typeof(InputClavier), typeof(InputTactil), typeof(InputGyro), typeof(Ombre) })
			player.AddComponent(t);
		// water sensors: the roof (deep water), the left and right wheels (shallow water)
		Zone("TopWater", player, new Vector3(0, 0.6f, 0), new Vector3(1.6f, 0.2f, 3), 8, "TopWater");
		Zone("SlipWaterL", player, new Vector3(-0.9f, -0.6f, 0), new Vector3(0.2f, 0.2f, 3), 8, "SlipWaterL");
		Zone("SlipWaterR", player, new Vector3(0.9f, -0.6f, 0), new Vector3(0.2f, 0.2f, 3), 8, "SlipWaterR");
		// police lights and siren
		GyroManage gyro = player.AddComponent<GyroManage>();
		gyro.gyro1 = Add<Gyrophare>(player, "Gyrophare1");
		gyro.gyro2 = Add<Gyrophare>(player, "Gyrophare2");
		foreach (Gyrophare g in new Gyrophare[] { gyro.gyro1, gyro.gyro2 }) {
			g.red = Add<LensFlare>(g.gameObject, "Red");
			g.blue = Add<LensFlare>(g.gameObject, "Blue");
			g.white = Add<LensFlare>(g.gameObject, "White");
		}
		gyro.audioSiren = Sound(Obj("Siren", player)).gameObject.AddComponent<Siren>();

		// the camera behind the car; Write draws the HUD texts (the pause label)
		GameObject cam = Obj("Main Camera", null, new Vector3(0, 3, -6));
		cam.tag = "MainCamera";
		cam.AddComponent<Camera>();
		cam.AddComponent<AudioListener>();
		cam.AddComponent<CameraMove>();
		cam.AddComponent<CameraCulling>();
		Write write = cam.AddComponent<Write>();
		write.InstructionCanvas = Obj("InstructionCanvas", cam);
		write.InstructionText = Label(write.InstructionCanvas, "InstructionText");
		write.JaugeDamage = write.JaugeArrest = write.JaugeFill = Img("jauge");
		write.audioTypeWriter = cam.AddComponent<AudioSource>();

		// the mission spots (ids 1..8 around the town), the stars, the traffic and the sounds
		GameObject missions = Obj("Missions");
		Sound(missions);
		ManageMission mm = missions.AddComponent<ManageMission>();
		mm.audioMusic = Sound(Obj("Music", missions));
		mm.NoFuelObj = Obj("NoFuel", missions, default(Vector3), false);
		for (int i = 1; i <= 8; i++) {
			float a = i * 45 * Mathf.Deg2Rad;
			StartMission s = Add<StartMission>(missions, "Spot" + i);
			s.transform.position = new Vector3(600 * Mathf.Sin(a), 0, 600 * Mathf.Cos(a));
			s.ID = i;
			s.SpawnStart = Obj("SpawnStart", s.gameObject, new Vector3(0, 0.75f, 10)).transform;
			s.ReSpawn = Obj("ReSpawn", s.gameObject, new Vector3(0, 0.75f, -10)).transform;
		}
		GameObject stars = Obj("MainStars");
		stars.AddComponent<StarsMain>();
		for (int i = 0; i < 10; i++)
			Obj("Star" + i, stars, new Vector3(150 * i - 700, 1, 300));
		Sound(Obj("ClicButton"));

		// traffic: cars driving a square lane on the road; a traffic volume on it
		GameObject traffic = Obj("TrafficCarsContainer");
		GameObject lane = Obj("Lane", traffic);
		for (int i = 0; i < 4; i++)
			Obj("Point" + i, lane, new Vector3(i == 1 || i == 2 ? 400 : 200, 0, i >= 2 ? -400 : -200));
		for (int i = 0; i < 3; i++) {
			GameObject car = Obj("TrafficCar" + i, traffic, new Vector3(200, 0, -200 - 60 * i));
			car.tag = "TrafficCar";
			car.layer = 9;
			Box(car, new Vector3(1.8f, 1.4f, 4.2f)).center = new Vector3(0, 0.75f, 0);
			car.AddComponent<Rigidbody>().mass = 1200;
			car.AddComponent<AudioSource>();
			TSNavigation nav = car.AddComponent<TSNavigation>();
			nav.points = new Transform[4];
			for (int j = 0; j < 4; j++)
				nav.points[j] = lane.transform.GetChild((j + 1) % 4);
			car.AddComponent<TSTrafficAI>();
			TSSimpleCar sc = car.AddComponent<TSSimpleCar>();
			sc.carCanCrash = true;
			sc.RealCar = Obj("Real", car);
			// the real car's wheels: the front ones steer, the back ones drive, all brake
			WheelCollider[] carWheels = new WheelCollider[4];
			for (int j = 0; j < 4; j++) {
				carWheels[j] = Obj("Wheel" + j, sc.RealCar, new Vector3(j % 2 == 0 ? -0.8f : 0.8f, 0.35f, j < 2 ? 1.4f : -1.4f)).AddComponent<WheelCollider>();
				carWheels[j].radius = 0.35f;
			}
			sc.FrontWheels = new WheelCollider[] { carWheels[0], carWheels[1] };
			sc.BackWheels = new WheelCollider[] { carWheels[2], carWheels[3] };
			sc.ImposterCar = Obj("Imposter", car);
			sc.crashedSmokes = Add<ParticleSystem>(car, "CrashSmoke");
			Sound(sc.crashedSmokes.gameObject);
		}
		Zone("TrafficVolume", traffic, new Vector3(300, 0, -300), new Vector3(220, 4, 220)).AddComponent<TSTrafficVolume>();

		// AI cars on a route of checks, shown near the player
		ControlAI control = Obj("ControlAI").AddComponent<ControlAI>();
		AIChecks next = null;
		for (int i = 3; i >= 1; i--) {
			AIChecks c = Obj("AIChecks" + i, control.gameObject, new Vector3(-300, 0, -100 * i)).AddComponent<AIChecks>();
			Obj("Goal", c.gameObject, new Vector3(0, 0, 0));
			c.nextId = next;
			next = c;
		}
		control.allAI = new AIMain[2];
		for (int i = 0; i < 2; i++) {
			control.allAI[i] = Obj("AICar" + i, control.gameObject, new Vector3(-300 + 10 * i, 0.75f, 0)).AddComponent<AIMain>();
			control.allAI[i].firstCheck = next;
			control.allAI[i].transform.rotation = Quaternion.Euler(0, 180, 0);
		}

		// water: a deep lake and a shallow ford, each with a tunnel zone that exempts the car
		for (int i = 0; i < 2; i++) {
			GameObject water = Zone(i == 0 ? "Lake" : "Ford", null, new Vector3(-600 + 100 * i, i == 0 ? -3 : -4.5f, -600), new Vector3(40, 10, 40));
			water.AddComponent<WaterTop>();
			Zone("Tunnel", water, new Vector3(0, 0, -20), new Vector3(40, 20, 20)).AddComponent<WaterExcept>();
		}

		// world limits: walls pushing back inward, edge objects seen past 1250
		for (int i = 0; i < 4; i++) {
			int sx = i == 0 ? 1 : i == 1 ? -1 : 0, sz = i == 2 ? 1 : i == 3 ? -1 : 0;
			RepousseLimite r = Zone("Limit" + i, null, new Vector3(1500 * sx, 0, 1500 * sz), sx != 0 ? new Vector3(100, 20, 3400) : new Vector3(3400, 20, 100)).AddComponent<RepousseLimite>();
			r.X = -sx;
			r.Z = -sz;
			r.force = 20;
		}
		GameObject limit = Obj("ManageLimit");
		limit.AddComponent<ManageLimit>().thisGameobject = Obj("LimitEdge", limit);

		// draw distance: markers shown near the camera, a detail group shown near the car
		GameObject objects = Obj("ManageObject");
		objects.AddComponent<ManageObject>();
		System.Type[] marks = { typeof(DistanceObject), typeof(DistanceObjectMini), typeof(DistanceObjectTrack), typeof(DistanceObjectMission) };
		for (int i = 0; i < marks.Length; i++)
			Obj(marks[i].Name, objects, new Vector3(0, 0, 300 + 50 * i)).AddComponent(marks[i]);
		objects.GetComponentInChildren<DistanceObjectTrack>().DistanceMax = 250;
		ManageObjectDetail detail = Obj("ManageObjectDetail", null, new Vector3(0, 0, -500)).AddComponent<ManageObjectDetail>();
		detail.allActive = new GameObject[] { Obj("Detail", detail.gameObject) };

		// the standalone keyboard car with gears and sounds
		GameObject cc = Obj("CarControl", null, new Vector3(500, 0.75f, 500));
		Box(cc, new Vector3(1.8f, 1.2f, 4));
		cc.AddComponent<Rigidbody>().mass = 200;
		CarControl carControl = cc.AddComponent<CarControl>();
		WheelCollider[] wheels = new WheelCollider[3];
		for (int i = 0; i < 3; i++) {
			wheels[i] = Obj("Wheel" + i, cc, new Vector3(i == 2 ? 0 : 1.6f * i - 0.8f, -0.3f, i == 2 ? -1.3f : 1.3f)).AddComponent<WheelCollider>();
			wheels[i].radius = 0.35f;
		}
		carControl.FrontLeftWheel = wheels[0];
		carControl.FrontRightWheel = wheels[1];
		carControl.rearWheelCollider = wheels[2];
		carControl.EngineTorque = 600;
		carControl.GearRatio = new float[] { 4.3f, 2.5f, 1.6f, 1.2f, 0.9f };
		carControl.lowSpeedSteerAngle = 30;
		carControl.highSpeedSteerAngle = 10;
		carControl.engineAudio = Obj("Engine", cc).AddComponent<AudioSource>();	// marked play-on-awake, as CarControl.Start sets it
		carControl.wheelSlipAudio = Sound(Obj("WheelSlip", cc));

		// the touch controls and the HUD (the GUI control object the dialogs hide)
		GameObject gui = Obj("GuiControl");
		gui.AddComponent<ManageGUI>();
		string[] pads = { "CenterPad", "LeftPad", "RightPad", "SteerPad", "BreakButton" };
		System.Type[] padTypes = { typeof(GuiPad), typeof(GuiPadVertical), typeof(GuiPadHorizontale), typeof(GuiSteerWheel), typeof(GuiButton) };
		for (int i = 0; i < pads.Length; i++) {
			GUITexture tex = Add<GUITexture>(gui, pads[i]);
			tex.texture = Img(pads[i].ToLower());
			tex.gameObject.AddComponent(padTypes[i]);
		}
		GameObject map = Obj("MapButton", gui);
		map.AddComponent<GuiButtonRect>();
		map.AddComponent<MapGui>();
		Add<ToolSpeed>(gui, "ToolSpeed");
		ToolBoard board = Add<ToolBoard>(gui, "ToolBoard");
		board.JaugeFuel = Img("jaugefuel");
		board.JaugeFill = Img("jaugefill");
		board.SpeedTxt = Img("speedtxt");
		board.DistTxt = Img("disttxt");
		board.missionNormal = Img("missionnormal");
		board.missionActive = Img("missionactive");

		// the dialogs: one canvas (autosaving when shown) with the pause and career boxes; the drift HUD canvas
		GameObject gm = Obj("GuiManager");
		ManageDialog md = gm.AddComponent<ManageDialog>();
		md.Canvas = Obj("Canvas", gm);
		md.Canvas.AddComponent<Canvas>();
		md.Canvas.AddComponent<UIActive>().myTool = board;
		// each box holds its script and the panel ManageDialog shows
		PauseGui pause = Add<PauseGui>(md.Canvas, "PauseBox");
		md.PauseUI = Obj("PauseUI", pause.gameObject);
		Label(md.PauseUI, "PauseTitle", "暂停");
		Btn(md.PauseUI, "ResumeButton", pause.onClickResume);
		Btn(md.PauseUI, "HomeButton", pause.onClickHome);
		md.PauseLowFpsUI = Obj("PauseLowFpsUI", Obj("PauseLowFpsBox", md.Canvas));
		BuildCareerBoxes(md.Canvas);
		Transform dialogs = md.Canvas.transform;
		md.MissionsUI = dialogs.Find("MissionsBox/MissionsUI").gameObject;
		md.LoadingMission = dialogs.Find("LoadingMissionBox/LoadingMission").gameObject;
		md.WinUI = dialogs.Find("WinBox/WinUI").gameObject;
		md.LostUI = dialogs.Find("LostBox/LostUI").gameObject;
		BuildDriftCanvas(md);

		Label(Obj("Toast").AddComponent<Toast>().gameObject, "ToastText");
	}

	// the drift HUD: gauge wheel, points, multiplier, coins, race panel, wrong way, damage
	static void BuildDriftCanvas(ManageDialog md)
	{
		GameObject c = md.CanvasDrift = Obj("CanvasDrift", md.gameObject);
		c.AddComponent<Canvas>();
		Sound(c);
		DriftManager dm = c.AddComponent<DriftManager>();
		dm.canvasWheelAll = Obj("WheelAll", c);
		dm.imgWheel = Add<Image>(dm.canvasWheelAll, "Wheel");
		dm.textFactor = Label(c, "Factor");
		dm.textFactor.gameObject.AddComponent<Animator>();
		dm.textPoint = Label(c, "Point");
		dm.textPointEnd = Label(c, "PointEnd");
		dm.textPointEnd.gameObject.AddComponent<Animator>();
		dm.textPointEnd.gameObject.AddComponent<AutoDesactive>();
		dm.FreeFlight = Obj("FreeFlight", c);
		dm.totalCoins = Label(dm.FreeFlight, "TotalCoins");
		dm.audioCoin = Sound(Obj("AudioCoin", c));
		dm.audio4x = Sound(Obj("Audio4x", c));
		dm.Race = Obj("Race", c);
		dm.textPointTotalRace = Label(dm.Race, "PointTotalRace");
		dm.textPointPercent = Label(dm.Race, "PointPercent");
		dm.textRaceTime = Label(dm.Race, "RaceTime");
		dm.textRaceLap = Label(dm.Race, "RaceLap");
		dm.raceDriftPointLeft = Label(dm.Race, "DriftPointLeft");
		dm.imgWrongWay = Obj("WrongWay", c);
		Label(dm.imgWrongWay, "WrongWayText", "逆行!");
		dm.carDamage = Obj("CarDamage", c, default(Vector3), false);
		dm.imgDamageFill = Add<Image>(dm.carDamage, "DamageFill");
		dm.myRadar = Obj("Radar", c).AddComponent<RectTransform>();
	}
}
