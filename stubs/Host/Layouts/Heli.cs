// Stand-in for the scene and prefab files: the helicopter as the player and the helicopter missions' layouts.
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static partial class Layouts {

	// The designer's test data of each helicopter mission: scene, type, spot (its Id too), star2, star3, opt1, coin, name.
	static readonly object[][] HeliMissionData = {
		new object[] { "Mission34", 34, 134, 1f, 2f, 0f, 500f, "救援" },	// stars found (star on the way, star after the rescue)
		new object[] { "Mission38", 38, 138, 1f, 2f, 0f, 500f, "风暴" },	// stars found
		new object[] { "Mission36", 36, 136, 60f, 0f, 0f, 500f, "卡车" },	// 2 stars within star2 s, 3 landing backwards
		new object[] { "Mission36Boat", 36, 236, 60f, 0f, 0f, 500f, "船" },
		new object[] { "Mission37", 37, 137, 1f, 2f, 0f, 500f, "残骸" },	// stars found
		new object[] { "Mission19", 19, 119, 120f, 0f, 1f, 500f, "狼" },	// opt1 1: wolves; stars from the time (star2 s) and the touches
		new object[] { "Mission33", 33, 133, 1f, 2f, 0f, 300f, "教程" },
		new object[] { "Mission40", 40, 140, 1f, 2f, 0f, 500f, "火箭" },
	};

	static void RegisterHeli()
	{
		SceneManager.Register("Heli", BuildHeliGame);
		foreach (object[] d in HeliMissionData) {
			object[] m = d;
			int spot = (int)m[2];
			Resources.Register("mission/M" + spot + "-prefab", () => BuildHeliMission(spot));
			SceneManager.Register((string)m[0], () => BuildHeliMissionScene(m));
		}
		Resources.Register("heli/LadderRigged", () => { GameObject go = Obj("LadderRigged"); go.AddComponent<Rigidbody>().isKinematic = true; go.AddComponent<HingeJoint>(); return go; });
		Resources.Register("heli/Explosion", () => { GameObject go = Obj("Explosion"); go.AddComponent<ParticleSystem>(); return go; });
		Resources.Register("heli/Rocket", () => {
			GameObject go = Obj("Rocket");
			go.AddComponent<SphereCollider>().radius = 0.2f;
			go.AddComponent<Rigidbody>();
			Rocket r = go.AddComponent<Rocket>();
			r.isTeteChercheuse = true;
			r.VitesseChercheuseX = r.VitesseChercheuseY = 2;
			r.rocketExplosion = Resources.Load<GameObject>("heli/Explosion").transform;
			return go;
		});
	}

	// The Game scene with the helicopter as the player (the car's "Player" object emptied but for its switched-off car parts):
	// body collider (layer 8, tag Body) reaching just below the skids, the flight scripts, the model with its rotors, the winch
	// point; the car's dashboard (it reads the car's physics) is off.
	static void BuildHeliGame()
	{
		BuildGame();
		GameObject heli = GameObject.Find("Player");
		foreach (Transform child in heli.GetComponentsInChildren<Transform>())
			if (child != heli.transform)
				Object.DestroyImmediate(child.gameObject);
		// ManageMission resets the player's car parts (MyPlayerManager's PlayerMove and CarPhysics): they stay, switched off
		foreach (Component c in heli.GetComponents<Component>())
			if (c is RCC_CarControllerV3 || c is CarPhysics || c is PlayerMove)
				((Behaviour)c).enabled = false;
			else if (!(c is Transform) && !(c is Rigidbody) && !(c is MyPlayerManager))
				Object.DestroyImmediate(c);
		heli.transform.position = new Vector3(0, 1, 0);
		heli.GetComponent<Rigidbody>().mass = 500;
		Sound(heli).loop = true;
		GameObject body = Obj("Body", heli);
		body.tag = "Body";
		body.layer = 8;
		Box(body, new Vector3(2.6f, 2.2f, 10)).center = new Vector3(0, 0.05f, -1);
		foreach (System.Type t in new System.Type[] { typeof(HelicopterController), typeof(PlayerMoveCopter2), typeof(CopterPhysique) })
			heli.AddComponent(t);
		GameObject model = Obj("ApacheModele", heli);
		Obj("MainRotor", model, new Vector3(0, 1.2f, 0)).AddComponent<HeliRotateY>();
		Obj("TailRotor", model, new Vector3(0.3f, 0.6f, -6)).AddComponent<HeliRotateX>();
		Obj("RotorBlur", model, new Vector3(0, 1.3f, 0)).AddComponent<RotationModel>();
		Obj("PlayerLadder", heli, new Vector3(0, -1, 0));
		GameObject.Find("ToolBoard").GetComponent<ToolBoard>().enabled = false;
		GameObject.Find("ToolSpeed").GetComponent<ToolSpeed>().enabled = false;
	}

	// The helicopter's Game with the mission's data, its spot at the start, ManageMission's DirectLaunch on it and the mission placed.
	static void BuildHeliMissionScene(object[] m)
	{
		BuildHeliGame();
		int spot = (int)m[2];
		DirectMission(new OneMission { Id = spot, spotId = spot, Type = (int)m[1], star2 = (float)m[3], star3 = (float)m[4],
			opt1 = (float)m[5], coin = (float)m[6], line1 = (string)m[7], traffic = false }, 1, -40);
	}

	// A helicopter mission at the world's origin (the spot's start, facing +z): its script on "Mission", its objects in world places.
	static GameObject BuildHeliMission(int spot)
	{
		GameObject root = Obj("M" + spot + "-prefab");
		GameObject mission = Obj("Mission", root);
		Sound(mission);
		Transform cam = Obj("CameraFirstPos", root, new Vector3(30, 15, 60)).transform;
		Transform force = Obj("ForcePosHeli", root, new Vector3(0, 1, -40)).transform;
		GameObject beacon = Obj("Beacon", mission, new Vector3(0, 5, 100));
		Transform beacon2 = Obj("Beacon2pos", root, new Vector3(0, 5, -20)).transform;
		if (spot == 134) {
			// the person 120 m ahead facing the start, the zone round them, the ladder checkpoint above them, the ladder, two stars, the storm
			RescueHeli r = mission.AddComponent<RescueHeli>();
			r.CameraFirstPos = cam;
			r.CameraClimbLadder = Obj("CameraClimbLadder", root, new Vector3(12, 4, 110)).transform;
			ManBrain man = Person("Man", mission, new Vector3(0, 0, 120)).AddComponent<ManBrain>();
			man.transform.rotation = Quaternion.Euler(0, 180, 0);
			man.MAXTURN = 90;	// degrees a second at full turn: enough to follow the ladder as the helicopter drifts
			Box(man.gameObject, new Vector3(1, 2, 1), true).center = new Vector3(0, 1, 0);
			man.audioDeath = Sound(Obj("AudioDeath", man.gameObject));
			man.HidePerso = Obj("Perso", man.gameObject);
			r.myMan = man;
			r.Beacon = beacon.transform;
			r.Beacon1pos = Obj("Beacon1pos", root, new Vector3(0, 10, 110)).transform;
			r.Beacon2pos = beacon2;
			r.Beacon2bpos = Obj("Beacon2bpos", root, new Vector3(0, 5, -30)).transform;
			r.CheckLadder = Zone("CheckLadder", mission, new Vector3(0, 10, 118), new Vector3(6, 4, 6));
			r.CheckLadder.AddComponent<LadderCheck>().Fleches = Obj("Fleches", r.CheckLadder).transform;
			Zone("SlowMode", mission, new Vector3(0, 10, 120), new Vector3(80, 40, 80)).AddComponent<RescueSlowmode>();
			r.myLadder = Sound(Obj("Ladder", mission)).gameObject.AddComponent<Ladder>();
			r.myLadder.LadderRigged = Resources.Load<GameObject>("heli/LadderRigged");
			r.Star2 = Stars<RescueHeliStar>(mission, 60);
			Obj("Storm", mission).AddComponent<TempestSimple>().myMission = r;
			Person("Caller", root, new Vector3(8, 0, -20)).AddComponent<ManAnim>();
		} else if (spot == 138) {
			// the cylinders on a mountain top 150 m ahead, the zone round them, two stars
			TempestMain t = mission.AddComponent<TempestMain>();
			t.CameraFirstPos = cam;
			t.audioOk = Sound(Obj("AudioOk", mission));
			t.myBeacon = beacon;
			t.beaconPos2 = beacon2;
			t.skyTempest = new Material(Shader.Find("Skybox/Procedural"));
			Box(Obj("Mountain", root, new Vector3(0, 15, 150)), new Vector3(40, 30, 40));
			t.Colis = Obj("Colis", root, new Vector3(5, 30.5f, 150));
			Zone("SlowMode", mission, new Vector3(0, 40, 150), new Vector3(50, 20, 50)).AddComponent<TempestSlowmode>();
			t.Star2 = Stars<TempestStar>(mission, 60);
		} else if (spot == 136 || spot == 236) {
			// the truck driving a road of checks ahead (or the boat sailing its path), its pad on top; TruckMain on the pad:
			// the pad's solid top, and the zone round it that slows the helicopter down
			TruckMain t = mission.AddComponent<TruckMain>();
			t.CameraFirstPos = cam;
			t.ForcePositionCopter = force;
			Box(mission, new Vector3(5, 0.5f, 8));
			Box(mission, new Vector3(40, 30, 40), true).center = new Vector3(0, 10, 0);
			t.isBoat = spot == 236;
			Transform vehicle;
			if (t.isBoat) {
				t.myBoat = Obj("Boat", root, new Vector3(0, 0, 160)).AddComponent<BoatMove>();
				t.myBoat.path = Obj("Path", root).transform;
				for (int i = 1; i <= 3; i++)
					Obj("Point" + i, t.myBoat.path.gameObject, new Vector3(0, 0, 160 + 200 * i));
				vehicle = t.myBoat.transform;
			} else {
				t.myCar = Obj("Truck", root, new Vector3(0, 0, 160)).AddComponent<AIMain>();
				t.myCar.MAXSPEED = 8;
				t.myCar.firstCheck = Checks<AIChecks>(root, 3, 0, 200);
				vehicle = t.myCar.transform;
			}
			t.myTruckPad = Obj("PadPlace", vehicle.gameObject, new Vector3(0, 3, -2)).transform;
		} else if (spot == 137) {
			// two wrecks 100 m ahead, the magnet, the zones round the wrecks and the yard (50 m right), the yard, two stars
			WreckMain w = mission.AddComponent<WreckMain>();
			w.CameraFirstPos = cam;
			w.ForcePosHeli = force;
			w.audioOk = Sound(Obj("AudioOk", mission));
			w.myBeacon = beacon;
			w.beaconPos2 = Obj("Yard", root, new Vector3(50, 5, 0)).transform;
			GameObject wrecks = Obj("AllMagnet", root);
			for (int i = 0; i < 2; i++) {
				GameObject wreck = Obj("Wreck" + i, wrecks, new Vector3(10 * i, 1, 100));
				wreck.layer = 11;
				wreck.tag = "Aimant";
				Box(wreck, new Vector3(2, 1.4f, 4));
				wreck.AddComponent<Rigidbody>();
				wreck.AddComponent<CanMagnet>();
			}
			w.myAimant = Zone("Magnet", mission, Vector3.zero, new Vector3(2, 1, 2)).AddComponent<Aimant>();
			w.SlowModeGrab = Zone("SlowModeGrab", mission, new Vector3(5, 10, 100), new Vector3(40, 30, 40));
			w.SlowModeGrab.AddComponent<WreckSlowmode>();
			Zone("SlowModeYard", mission, new Vector3(50, 10, 0), new Vector3(30, 30, 30)).AddComponent<WreckSlowmode>().ID = 1;
			Zone("WreckEnd", mission, new Vector3(50, 10, 0), new Vector3(20, 30, 20)).AddComponent<WreckEnd>();
			Stars<WreckStar>(mission, 60);
		} else if (spot == 119) {
			// three animals 60 m ahead, each on its own way of checks out to the north
			mission.AddComponent<BirdExt>();
			for (int i = 0; i < 3; i++) {
				GameObject a = Obj("Animal" + i, root, new Vector3(15 * i - 15, 0.6f, 60));
				Box(a, new Vector3(1, 1.2f, 2));
				a.AddComponent<Rigidbody>();
				Sound(a);
				Animation anim = a.AddComponent<Animation>();
				foreach (string clip in new string[] { "idle1", "idleLookAround", "run", "walk", "death", "standBite" })
					anim.AddClip(new AnimationClip(), clip);
				a.AddComponent<WolfOne>().firstCheck = Checks<WolfCheck>(root, 2, 15 * i - 15, 100);
			}
		} else if (spot == 133) {
			// the tutorial's rings ahead, the pointing hand, the place it puts the helicopter back
			CheckMain c = mission.AddComponent<CheckMain>();
			c.audioStar = Sound(Obj("AudioStar", mission));
			c.firstCheck = Rings(mission, new float[] { 0, 60, 0, 120, 0, 180 }, new Vector3(12, 6, 2));
			Tutorial tuto = mission.AddComponent<Tutorial>();
			tuto.guiHand = Add<GUITexture>(mission, "Hand");
			tuto.guiHand.texture = Img("hand");
			tuto.ForceHeliPos = force;
		} else {
			// the rockets' targets: a car waiting to flee 50 m ahead, a tower 60 m right; the launcher with its four missiles beside the body
			GameObject targets = Obj("AllTarget", root);
			AIMain car = Obj("FleeingCar", targets, new Vector3(0, 1.5f, 50)).AddComponent<AIMain>();
			Box(car.gameObject, new Vector3(5, 3, 6));
			car.waitBeginDist = 40;
			car.firstCheck = Checks<AIChecks>(root, 2, 0, 400);
			car.gameObject.AddComponent<NoEscapeOne>();
			Box(Obj("Tower", targets, new Vector3(60, 2.5f, 0)), new Vector3(8, 8, 8)).gameObject.AddComponent<DemolitionHeliOne>();
			WeaponSystem ws = Obj("WeaponSystem", root).AddComponent<WeaponSystem>();
			GameObject[] slots = new GameObject[4];
			for (int i = 0; i < 4; i++)
				slots[i] = Obj("Missile" + (i + 1), ws.gameObject, new Vector3((i % 2 == 0 ? -1 : 1) * (1.6f + 0.2f * i), 0, 0.5f));
			ws.m1 = slots[0];
			ws.m2 = slots[1];
			ws.m3 = slots[2];
			ws.m4 = slots[3];
			ws.RocketT = Resources.Load<GameObject>("heli/Rocket");
			ws.ViseurPos = Obj("Viseur", root).transform;
		}
		if (spot == 134 || spot == 138 || spot == 137 || spot == 133) {
			// the landing pad at the start, blinking once the mission asks to land there
			Clignote blink = Painted(Zone("EndMission", mission, new Vector3(0, 1, -20), new Vector3(12, 4, 12))).AddComponent<Clignote>();
			blink.isWarning = false;
			blink.colorWarn = new Color(0, 1, 0);
			blink.gameObject.AddComponent<LandingPad>();
		}
		return root;
	}

	// A person: animator and voice.
	static GameObject Person(string name, GameObject parent, Vector3 pos)
	{
		GameObject go = Obj(name, parent, pos);
		go.AddComponent<Animator>();
		Sound(go);
		return go;
	}

	// Two stars of the mission (layer-8 triggers on its script) 10 m up the way, at z and at z + 30; the second one is returned.
	static GameObject Stars<T>(GameObject mission, float z) where T : Component
	{
		Zone("Star1", mission, new Vector3(0, 10, z), new Vector3(4, 4, 4)).AddComponent<T>();
		GameObject star = Zone("Star2", mission, new Vector3(0, 10, z + 30), new Vector3(4, 4, 4));
		star.AddComponent<T>();
		return star;
	}

	// A way of n checks (AIChecks with a goal child, or WolfCheck) at x, every step metres north from z = step: the first one is returned.
	static T Checks<T>(GameObject parent, int n, float x, float step) where T : Component
	{
		Component next = null;
		for (int i = n; i >= 1; i--) {
			GameObject go = Obj(typeof(T).Name + i, parent, Vector3.zero);
			go.transform.position = new Vector3(x, 0, step * i);
			Component c = go.AddComponent<T>();
			if (c is AIChecks) {
				Obj("Goal", go);
				((AIChecks)c).nextId = (AIChecks)next;
			} else
				((WolfCheck)c).nextId = (WolfCheck)next;
			next = c;
		}
		return (T)next;
	}
}
