// Stand-in for the scene and prefab files: the drift track mission prefabs mission/M1-prefab ... M8-prefab, Fade, Achievement.
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static partial class Layouts {

	// Each spot's track: the nodes' x, z in metres from the spot's start (the car starts facing +z), one lap round.
	static readonly float[][] TrackNodes = {
		new float[] { 0, 60, 10, 130, 60, 170, 120, 150, 140, 80, 110, 20, 50, -10 },	// 1 port
		new float[] { 0, 100, 0, 220, 60, 280, 140, 250, 160, 120, 140, 10, 70, -30 },	// 2 speed
		new float[] { 0, 60, -20, 120, 20, 170, 80, 150, 90, 90, 130, 50, 110, -10, 40, -20 },	// 3 mountain
		new float[] { 0, 50, 30, 100, 90, 110, 120, 60, 90, 10, 40, -15 },	// 4 park
		new float[] { 0, 60, 40, 110, 100, 100, 110, 40, 60, -10 },	// 5 church
		new float[] { 0, 80, 0, 160, 50, 190, 100, 160, 100, 80, 80, 10, 30, -15 },	// 6 main street
		new float[] { 0, 50, 20, 100, 0, 150, 50, 190, 110, 170, 120, 100, 100, 30, 40, -10 },	// 7 wood
		new float[] { 0, 120, 0, 240, 50, 280, 110, 250, 110, 130, 100, 20, 50, -20 },	// 8 sea bridge
	};

	static void RegisterTracks()
	{
		for (int s = 1; s <= TrackNodes.Length; s++) {
			int spot = s;
			Resources.Register("mission/M" + s + "-prefab", () => BuildTrack(spot));
		}
		Resources.Register("Fade", () => { GameObject go = Obj("Fade"); go.AddComponent<Canvas>(); Add<Image>(go, "Black"); return go; });
		Resources.Register("Achievement", () => { GameObject go = Obj("Achievement"); go.AddComponent<Canvas>(); Label(go, "AchievementText", "成就解锁 !"); return go; });
	}

	// A track laid from the spot's start: TrackMain, its path of nodes (each turned to the next, as the path's gizmo saves them),
	// the LED sign, the crash smoke, a barrier beside the start straight.
	static GameObject BuildTrack(int spot)
	{
		GameObject root = Obj("M" + spot + "-prefab");
		if (Config.myMissionManager != null) {
			Transform start = Config.myMissionManager.GetStartMissionFromSpotId(spot).SpawnStart;
			root.transform.position = start.position;
			root.transform.rotation = start.rotation;
		}
		root.AddComponent<AudioSource>();
		TrackMain track = root.AddComponent<TrackMain>();
		GameObject path = Obj("TrackPath", root);
		path.AddComponent<TrackPath>();
		track.trackPath = path.transform;
		float[] p = TrackNodes[spot - 1];
		TrackNode prev = null;
		for (int i = 0; i < p.Length / 2; i++) {
			TrackNode node = Add<TrackNode>(path, (i + 1).ToString());
			node.transform.localPosition = new Vector3(p[2 * i], 0, p[2 * i + 1]);
			if (prev != null) {
				prev.nextNode = node.transform;
				node.previousNode = prev.transform;
				prev.transform.LookAt(node.transform);
			}
			prev = node;
		}
		prev.transform.LookAt(2 * prev.transform.position - prev.previousNode.position);
		track.LedSign = Add<ElectronicRoadSignScript>(root, "LedSign");
		track.LedSign.transform.localPosition = new Vector3(10, 3, 10);
		track.CrashedSmokes = Add<ParticleSystem>(root, "CrashedSmokes", false).gameObject;
		Box(Obj("Barrier", root, new Vector3(-10, 0, 30)), new Vector3(2, 2, 40));
		TrackTuto tuto = Add<TrackTuto>(root, "TrackTuto");
		tuto.allR = new CanvasRenderer[] { Add<Image>(tuto.gameObject, "Hint").GetComponent<CanvasRenderer>() };
		return root;
	}

	// The career's UI boxes of the Game scene (MissionsBox, LoadingMissionBox, WinBox, LostBox), under its canvas:
	// each box holds its script and the panel that ManageDialog shows (MissionsUI, LoadingMission, WinUI, LostUI).
	static void BuildCareerBoxes(GameObject canvas)
	{
		ManageMission mm = GameObject.Find("Missions").GetComponent<ManageMission>();
		Sprite on = Resources.Load<Sprite>("img/staron"), off = Resources.Load<Sprite>("img/staroff");

		// the missions list: 24 entries (number, stars, goal, lock, unlock button), close button
		GameObject box = Obj("MissionsBox", canvas);
		MissionsGui list = box.AddComponent<MissionsGui>();
		list.StarOn = on;
		list.StarOff = off;
		GameObject panel = Obj("MissionsUI", box);
		list.allItems = new ItemMission[24];
		for (int i = 0; i < 24; i++) {
			Button bt = Btn(panel, "Mission" + (i + 1), null);
			ItemMission item = list.allItems[i] = bt.gameObject.AddComponent<ItemMission>();
			bt.onClick.AddListener(item.OnClickBT);
			item.bt = bt;
			item.box = bt.GetComponentInChildren<Image>();
			item.background = Add<Image>(bt.gameObject, "Background");
			item.star1 = Add<Image>(bt.gameObject, "Star1");
			item.star2 = Add<Image>(bt.gameObject, "Star2");
			item.star3 = Add<Image>(bt.gameObject, "Star3");
			item.nbMission = Label(bt.gameObject, "Number");
			item.DPGoal = Label(bt.gameObject, "Goal");
			item.DPTile = Label(bt.gameObject, "GoalTitle");
			item.Locked = Obj("Locked", bt.gameObject);
			item.CarDamaged = Obj("CarDamaged", bt.gameObject, default(Vector3), i >= 16);
			Button unlock = Btn(bt.gameObject, "Unlock", item.UnlockMission, false);
			UnlockMission marker = unlock.gameObject.AddComponent<UnlockMission>();
			marker.ItemMission = item;
			unlock.onClick.AddListener(marker.ClosePanel);
			item.UnlockBt = unlock.gameObject;
		}
		Btn(panel, "CloseMissions", mm.onClickMissionsHide);

		// the briefing (number, name, laps, time, bonus, goal, prize, stars; GO once loaded, abort) and the refuel screen
		box = Obj("LoadingMissionBox", canvas);
		LoadingMissionGui load = box.AddComponent<LoadingMissionGui>();
		panel = Obj("LoadingMission", box);
		GameObject brief = load.UILoadingMission = Obj("Briefing", panel);
		load.NbMission = Label(brief, "NbMission");
		load.NameMission = Label(brief, "NameMission");
		load.Label1 = Label(brief, "Laps");
		load.Label2 = Label(brief, "Time");
		load.Label3 = Label(brief, "Bonus");
		load.Objective = Label(brief, "Objective");
		load.DriftPointGoal = Label(brief, "DriftPointGoal");
		load.DriftCoinsPrize = Label(brief, "DriftCoinsPrize");
		load.Star1 = Add<Image>(brief, "Star1");
		load.Star2 = Add<Image>(brief, "Star2");
		load.Star3 = Add<Image>(brief, "Star3");
		load.StarOn = on;
		load.StarOff = off;
		load.BtGo = Btn(brief, "GoButton", mm.onClickLaunchMission, false).gameObject;
		load.BtLoading = Obj("LoadingButton", brief);
		load.Loading = Label(load.BtLoading, "Loading");
		Btn(brief, "AbortButton", mm.onClickAbortMission);
		GameObject refuel = load.UIRefuel = Obj("Refuel", panel, default(Vector3), false);
		load.foregroundProgress = Add<Image>(refuel, "FuelProgress");
		load.BtGoFUEL = Btn(refuel, "GoFuelButton", mm.onClickLoadingRefuelEnd, false).gameObject;
		load.BtLoadingFUEL = Obj("LoadingFuelButton", refuel);
		load.LoadingFUEL = Label(load.BtLoadingFUEL, "LoadingFuel");
		load.KMtext = Label(refuel, "KM");
		load.Speedtext = Label(refuel, "MaxSpeed");
		load.Startext = Label(refuel, "StarsFound");

		// the win: stars, score, goal and coin lines, coins total, continue or retry
		box = Obj("WinBox", canvas);
		WinGui win = box.AddComponent<WinGui>();
		win.audioWin = Add<AudioSource>(box, "AudioWin");
		win.audioStar = Add<AudioSource>(box, "AudioStar");
		win.audioCoins = Add<AudioSource>(box, "AudioCoins");
		win.AddCoinsObj = Obj("AddCoins", box, default(Vector3), false);
		panel = Obj("WinUI", box);
		win.Star1 = Add<Image>(panel, "Star1");
		win.Star2 = Add<Image>(panel, "Star2");
		win.Star3 = Add<Image>(panel, "Star3");
		win.StarOn = on;
		win.StarOff = off;
		win.myScore = Label(panel, "Score");
		win.goalScore1 = Label(panel, "Goal1");
		win.goalScore2 = Label(panel, "Goal2");
		win.goalScore3 = Label(panel, "Goal3");
		win.coinScore1 = Label(panel, "Coin1");
		win.coinScore2 = Label(panel, "Coin2");
		win.coinScore3 = Label(panel, "Coin3");
		win.totalCoins = Label(panel, "TotalCoins");
		win.colorGray = new Color(0.5f, 0.5f, 0.5f);
		Btn(panel, "ContinueButton", mm.onClickWinEndMission);
		Btn(panel, "WinRetryButton", win.OnClickRetryMission);

		// the loss: why, retry (revive in free drive), abort the mission, home; the ad overlay
		box = Obj("LostBox", canvas);
		box.AddComponent<AudioSource>();
		LostGui lost = box.AddComponent<LostGui>();
		lost.IASi6 = Obj("IASi6", box, default(Vector3), false);
		lost.IASi6.AddComponent<GUITexture>().texture = new Texture2D(2, 2);
		panel = Obj("LostUI", box);
		lost.textFailedExplication = Label(panel, "FailedExplication");
		lost.myRetry = Label(Btn(panel, "LostRetryButton", lost.OnClickRetryMission).gameObject, "RetryText");
		lost.myBTAbortMission = Btn(panel, "AbortMissionButton", mm.onClickLostEndAbort).gameObject;
		Btn(panel, "LostHomeButton", lost.onClick_Home);
	}
}
