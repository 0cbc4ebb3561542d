// Stand-in for the scene and prefab files: the older car missions' layouts (types 5, 24, 32, 31, 46, and the chasers of 43, 44),
// one prefab mission/M<100+type>-prefab each, and one scene Mission<type> that launches it as the mission designer tests one.
using UnityEngine;
using UnityEngine.SceneManagement;

public static partial class Layouts {

	// The designer's test data: type, star1, star2, star3, opt1, opt2, coin, name (the mission's Id and spot are 100 + type).
	static readonly object[][] CarMissionData = {
		new object[] { 5, 0f, 30f, 30f, 0f, 0f, 400f, "绕桩" },	// stars from the time (star2 s); opt1 0: cones told
		new object[] { 24, 0f, 2f, 1f, 2f, 4f, 600f, "赛车" },	// stars from the place; opt1 laps, opt2 racers
		new object[] { 31, 0f, 10f, 25f, 40f, 0f, 500f, "救援" },	// stars from the seconds left of opt1
		new object[] { 32, 0f, 1f, 2f, 0f, 0f, 500f, "追捕" },	// stars from the stars found
		new object[] { 43, 0f, 60f, 30f, 0f, 0f, 500f, "甩掉警察" },	// stars from the arrest gauge (%)
		new object[] { 44, 0f, 10f, 30f, 60f, 0f, 500f, "逮捕" },	// stars from the seconds left of opt1
		new object[] { 46, 0f, 3f, 0f, 0f, 0f, 500f, "老板司机" },	// stars from the violations
	};

	static void RegisterCarMissions()
	{
		foreach (object[] d in CarMissionData) {
			object[] m = d;
			int type = (int)m[0];
			Resources.Register("mission/M" + (100 + type) + "-prefab", () => BuildCarMission(type));
			SceneManager.Register("Mission" + type, () => BuildMissionScene(m));
		}
	}

	// The Game scene with the mission's data, its spot at the start, ManageMission's DirectLaunch on it and the mission placed.
	static void BuildMissionScene(object[] m)
	{
		BuildGame();
		int spot = 100 + (int)m[0];
		DirectMission(new OneMission { Id = spot, spotId = spot, Type = (int)m[0], star1 = (float)m[1], star2 = (float)m[2],
			star3 = (float)m[3], opt1 = (float)m[4], opt2 = (float)m[5], coin = (float)m[6], line1 = (string)m[7], traffic = false }, 0.75f, -10);
	}

	// Puts the mission's data in Config, its spot (start at the origin, respawn back metres behind, y high) under
	// ManageMission with DirectLaunch on it, and places the mission's prefab.
	static void DirectMission(OneMission data, float y, float back)
	{
		Config.AllMissions.RemoveAll(x => x.Id == data.Id);
		Config.AllMissions.Add(data);
		Config.currentMISSION = data;	// as the game's launch sets it before the prefab's scripts wake
		GameObject missions = GameObject.Find("Missions");
		StartMission s = Add<StartMission>(missions, "Spot" + data.Id);
		s.ID = data.Id;
		s.SpawnStart = Obj("SpawnStart", s.gameObject, new Vector3(0, y, 0)).transform;
		s.ReSpawn = Obj("ReSpawn", s.gameObject, new Vector3(0, y, back)).transform;
		ManageMission mm = missions.GetComponent<ManageMission>();
		mm.DirectLaunch = true;
		mm.TestMission = s;
		Object.Instantiate(Resources.Load("mission/M" + data.spotId + "-prefab")).name = "M" + data.spotId + "-prefab";
	}

	// A mission prefab at the world's origin (the spot's start, facing +z): its script on "Mission", its objects in world places.
	static GameObject BuildCarMission(int type)
	{
		GameObject root = Obj("M" + (100 + type) + "-prefab");
		GameObject mission = Obj("Mission", root);
		Sound(mission);
		if (type == 5) {
			// five rings weaving up the road, cones between them, grass both sides, a star off the line, the finish pad
			CheckMain main = mission.AddComponent<CheckMain>();
			main.audioStar = Sound(Obj("AudioStar", mission));
			main.firstCheck = Rings(mission, new float[] { 0, 40, -6, 80, 6, 120, -6, 160, 0, 200 }, new Vector3(8, 4, 2));
			for (int i = 0; i < 4; i++)
				Zone("Cone" + i, mission, new Vector3(0, 0.5f, 60 + 40 * i), new Vector3(0.6f, 1, 0.6f)).AddComponent<ConeTouched>();
			for (int i = 0; i < 2; i++)
				Zone("Grass" + i, mission, new Vector3(i == 0 ? -14 : 14, 0.5f, 120), new Vector3(8, 1, 240)).AddComponent<GrassTouched>();
			Zone("Star", mission, new Vector3(4, 1, 100), new Vector3(2, 2, 2)).AddComponent<CheckStar>();
			Clignote end = Painted(Obj("EndMission", mission, new Vector3(0, 0, 230))).AddComponent<Clignote>();
			end.isWarning = false;
			end.colorWarn = new Color(0, 1, 0);
		} else if (type == 24) {
			// a square circuit of four rings (the AI cars' waypoints too), brake zones in two corners, three AI cars on the grid
			RaceCheckpoint race = mission.AddComponent<RaceCheckpoint>();
			race.firstCheck = Rings(mission, new float[] { 0, 150, 150, 150, 150, -30, 0, -30 }, new Vector3(24, 4, 24));
			RCC_AIWaypointsContainer way = Obj("Waypoints", root).AddComponent<RCC_AIWaypointsContainer>();
			for (CheckWarn c = race.firstCheck; c != null; c = c.nextCheck)
				way.waypoints.Add(c.transform);
			for (int i = 0; i < 2; i++)
				Zone("BrakeZone" + i, root, new Vector3(150, 1, i == 0 ? 130 : -10), new Vector3(30, 4, 30)).AddComponent<RCC_AIBrakeZone>();
			race.AIcars = new AICarController[3];
			for (int i = 0; i < 3; i++) {
				AICarController ai = race.AIcars[i] = AICar("Racer" + i, root, new Vector3(6 * i - 6, 0.75f, i == 1 ? -12 : -5));
				ai.waypointsContainer = way;
				ai.nbLap = 2;
				ai.nextWaypointPassRadius = 10;
			}
		} else if (type == 31) {
			mission.AddComponent<RescueMain>().Beacon = Obj("Beacon", mission, new Vector3(150, 0, 300)).transform;
		} else if (type == 32) {
			// the fleeing car on its route of checks, two stars on the way, the speed camera by the road
			RadarMain radar = mission.AddComponent<RadarMain>();
			AIChecks next = null;
			for (int i = 2; i >= 0; i--) {
				AIChecks c = Obj("AIChecks" + i, root, new Vector3(i == 0 ? 0 : 150 * i, 0.75f, i == 0 ? 200 : 350)).AddComponent<AIChecks>();
				Obj("Goal", c.gameObject);
				c.nextId = next;
				next = c;
			}
			radar.myAICar = Obj("Criminal", root, new Vector3(0, 0.75f, 30)).AddComponent<AIMain>();
			radar.myAICar.firstCheck = next;
			Box(radar.myAICar.gameObject, new Vector3(1.8f, 1.4f, 4.2f));
			radar.myAICar.gameObject.AddComponent<RadarCollide>().myMission = radar;
			for (int i = 0; i < 2; i++)
				Zone("RadarStar" + i, mission, new Vector3(0, 1, 120 + 60 * i), new Vector3(2, 2, 2)).AddComponent<RadarStar>();
			RadarFlash flash = Obj("SpeedCamera", mission, new Vector3(8, 3, 80)).AddComponent<RadarFlash>();
			flash.white = Add<LensFlare>(flash.gameObject, "Flash");
			Sound(flash.gameObject);
		} else if (type == 43 || type == 44) {
			// two police cars behind the player, or the criminal driving off on its route
			if (type == 43)
				mission.AddComponent<ShakeoffMain>();
			else
				mission.AddComponent<ArrestMain>();
			RCC_AIWaypointsContainer way = Obj("Waypoints", mission).AddComponent<RCC_AIWaypointsContainer>();
			for (int i = 0; i < 3; i++)
				way.waypoints.Add(Obj("Point" + i, way.gameObject, new Vector3(i == 0 ? 0 : 300, 0, i == 2 ? 0 : 300)).transform);
			for (int i = 0; i < 45 - type; i++) {
				AICarController ai = AICar(type == 43 ? "Police" + i : "Criminal", mission, new Vector3(10 * i - 5, 0.75f, type == 43 ? -40 : 30));
				ai.waypointsContainer = way;
				if (type == 43) {
					ai._AIType = AICarController.AIType.ChasePlayer;
					ai.TimeBeforeGiveUp = 20;
					ai.Gyrophare = Obj("Gyrophare", ai.gameObject);
				}
			}
		} else {
			// the GPS point (the mission's own trigger, with the beacon), a wall by the road
			mission.AddComponent<DriverMain>();
			mission.transform.localPosition = new Vector3(0, 0, 400);
			Box(mission, new Vector3(20, 4, 20), true);
			Obj("Beacon", mission);
			Box(Obj("Wall", root, new Vector3(20, 1, 60)), new Vector3(4, 2, 4));
		}
		return root;
	}

	// Checkpoint rings at (x, z) pairs, each a trigger of that size with its own material, chained in order.
	static CheckWarn Rings(GameObject parent, float[] xz, Vector3 size)
	{
		CheckWarn first = null, prev = null;
		for (int i = 0; i < xz.Length / 2; i++) {
			CheckWarn c = Painted(Zone("Ring" + (i + 1), parent, new Vector3(xz[2 * i], 1, xz[2 * i + 1]), size)).AddComponent<CheckWarn>();
			c.color1 = new Color(0, 1, 0);
			c.color2 = Color.white;
			if (prev != null) {
				prev.nextCheck = c;
				c.previousCheck = prev;
			} else
				first = c;
			prev = c;
		}
		return first;
	}

	static GameObject Painted(GameObject go)
	{
		go.AddComponent<MeshRenderer>().sharedMaterial = new Material(Shader.Find("Standard"));
		return go;
	}

	// An AI car on layer 11: box and Rigidbody, the simple physics with a front wheel and its engine sound, the crash smoke with its sound.
	static AICarController AICar(string name, GameObject parent, Vector3 pos)
	{
		GameObject car = Obj(name, parent, pos);
		car.layer = 11;
		Box(car, new Vector3(1.8f, 1.4f, 4.2f));
		car.AddComponent<Rigidbody>();
		SimpleCarPhysic physic = car.AddComponent<SimpleCarPhysic>();
		physic.FrontWheels = new WheelCollider[] { Add<WheelCollider>(car, "FrontWheel") };
		physic.audioSource = Sound(car);
		AICarController ai = car.AddComponent<AICarController>();
		ai.crashedSmokes = Add<ParticleSystem>(car, "CrashSmoke");
		Sound(ai.crashedSmokes.gameObject);
		return ai;
	}
}
