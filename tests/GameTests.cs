/*
 * Covers free driving and the in-mission driving rules in the Game scene. Drive closes the
 * missions list for free drive, Mission launches mission 1 from the list, and both then pass their
 * lines to Run and return its output. Tests steer with keyboard axes, touches, tilt and mouse
 * clicks, teleport cars with At, and advance frames. They then check the static Config state,
 * PlayerPrefs, Time.timeScale, the active scene, component fields and the "show" text. Settings
 * such as PadMode, leftHand and the fuel pref are set before Drive so the scene starts with them.
 */
using System;
using System.Globalization;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// The driving scene's jobs (JOBS.md 14-27), run through the host's Game layout in free drive.
public class GameTests : SceneTest {

	// Loads the driving scene and closes the missions list it opens with.
	string Drive(params string[] lines)
	{
		Host.Start("Game");
		// Here the list is closed after only two frames, not the thirty the mission tests wait.
		Run("frames 2", "click CloseMissions", "frames 1");
		return Run(lines);
	}

	// Loads the driving scene and launches mission 1 from its list (the port track at spot 1).
	string Mission(params string[] lines)
	{
		Host.Start("Game");
		// The 300 frames let the briefing reach its GO button.
		Run("frames 2", "click Mission1", "frames 300", "click GoButton", "frames 2");
		return Run(lines);
	}

	static Transform Car { get { return Config.MyPlayer.transform; } }
	/// <summary>
	/// Raw physics speed. The HUD shows it multiplied by Config.SpeedAdjust.
	/// </summary>
	static float Speed { get { return Config.MyPlayer.carPhysics.Speed; } }

	static string At(string name, Vector3 p, float yaw = 0)
	{
		// The object is named, so the same command can move the player, CarControl or other cars.
		// It uses the invariant culture for the decimal point.
		return string.Format(CultureInfo.InvariantCulture, "place {0} {1} {2} {3} {4}", name, p.x, p.y, p.z, yaw);
	}


	// 14
	[Fact]
	public void KeyboardDrivesTurnsAndBrakes()
	{
		Drive();
		Vector3 p = Car.position;
		string shown = Run("axis Vertical 1", "frames 120", "show");
		Assert.Equal(1, Config.Step);
		// The car must have moved more than 10 units along its own forward after 120 frames of
		// throttle.
		Assert.True(Vector3.Dot(Car.position - p, Car.forward) > 10);
		// The speedometer text is the scaled speed with no decimals, inside quotes, followed by
		// km/h.
		Assert.Contains("\"" + (Speed * Config.SpeedAdjust).ToString("F0") + " km/h\"", shown);
		float coast = Speed;
		Run("axis Vertical 0", "frames 20");
		float brake = Speed;
		Run("button Brake", "frames 20");
		// Twenty frames of braking must lose more than twenty frames of coasting did, plus 1.
		Assert.True(brake - Speed > coast - brake + 1);
		float yaw = Car.eulerAngles.y;
		Run("axis Vertical 1", "axis Horizontal -1", "frames 30");
		// Full left steer for 30 frames turns the car 20 to 40 degrees to the left, a negative
		// angle.
		Assert.InRange(Mathf.DeltaAngle(yaw, Car.eulerAngles.y), -40, -20);
		NoErrors();
	}

	// 15: steering by the right pad, the wheel, or tilt, with a finger held on the pedal pad
	[Theory]
	[InlineData(1, "touch 1 700 80 began")]
	[InlineData(2, "touch 1 659 240 began", "frames 1", "touch 1 759 141 moved")]
	[InlineData(0, "tilt 0.3 0 0")]
	public void TouchPedalDrivesAndEachPadModeSteers(int mode, params string[] steer)
	{
		// Set before Drive loads the scene. Mode 1 steers with a touch at (700, 80), mode 2 with a
		// drag from (659, 240) to (759, 141), and mode 0 with a tilt.
		Config.PadMode = mode;
		// Finger 0 stays on the pedal pad at (80, 200) throughout.
		Drive("touch 0 80 200 began", "frames 60");
		Assert.True(Speed > 5);
		float yaw = Car.eulerAngles.y;
		Run(steer);
		Run("frames 30");
		Assert.InRange(Mathf.DeltaAngle(yaw, Car.eulerAngles.y), 5, 40);
		NoErrors();
	}

	[Fact]
	public void LeftHandModeMirrorsThePadsAndTheBrakeButtonBrakes()
	{
		Config.leftHand = true;
		Drive("touch 0 80 200 began", "frames 30");
		// With leftHand on, (80, 200) is no longer the pedal, so the car stays at rest. The pedal
		// has moved to (720, 200).
		Assert.Equal(0, Speed, 1);
		Run("touch 0 80 200 ended", "frames 1", "touch 0 720 200 began", "frames 60");
		Assert.True(Speed > 5);
		Run("touch 1 620 60 began", "frames 1");
		Assert.Equal(1f, Config.MyPlayer.GetComponent<RCC_CarControllerV3>().handbrakeInput, 1);
	}

	// 16
	[Fact]
	public void DriftScoresAndTurnsPointsIntoSavedCoins()
	{
		// Full throttle for 150 frames, then a right turn with two handbrake presses, starts a
		// drift.
		Drive("axis Vertical 1", "frames 150", "axis Horizontal 1", "button Brake", "frames 20", "button Brake", "frames 20");
		string shown = Run("show");
		Assert.True(Config.MyPlayer.carPhysics.isDrifting);
		Assert.Contains("text Factor: 1X", shown);
		Assert.Matches("text Point: [1-9]", shown);
		Run("button Brake", "frames 40", "axis Horizontal 0", "frames 200");
		Assert.False(Config.MyPlayer.carPhysics.isDrifting);
		Assert.True(Config.COINS > 0);
		// Coins earned from the drift are saved to PlayerPrefs as soon as it ends.
		Assert.Equal(Config.COINS, PlayerPrefs.GetInt("coins"));
		Assert.Contains("text TotalCoins: " + Config.COINS, Run("show"));
		NoErrors();
	}

	[Fact]
	public void BumpEndsTheDriftAsFailedWithoutCoins()
	{
		Drive("axis Vertical 1", "frames 150", "axis Horizontal 1", "button Brake", "frames 20", "button Brake", "frames 20");
		Assert.True(Config.MyPlayer.carPhysics.driftPoint > 0);
		// Putting CarControl on the player's position makes them collide, and that fails the
		// drift.
		Run(At("CarControl", Car.position), "frames 1");
		Assert.False(Config.MyPlayer.carPhysics.isDrifting);
		Assert.True(Find("CanvasDrift/PointEnd").activeSelf);
		Assert.Equal(0, Config.COINS);
		// waitDriftFailed counts down. After 90 more frames the failed-drift panel is hidden.
		Assert.True(Config.MyPlayer.carPhysics.waitDriftFailed > 0);
		Run("frames 90");
		Assert.False(Find("CanvasDrift/PointEnd").activeSelf);
	}

	// 17
	[Fact]
	public void HudCountsDistanceAndFuelAndAnEmptyTankRefuels()
	{
		PlayerPrefs.SetFloat("fuel", 0.02f);
		Drive("axis Vertical 1", "frames 60");
		float z = Car.position.z;
		Assert.True(Config.DistanceKM > 0);
		// After 60 frames the saved fuel is still 0.02 while the gauge is already lower, so fuel
		// use is only written to PlayerPrefs when the run saves.
		Assert.True(PlayerPrefs.GetFloat("fuel", -1) == 0.02f && Find("ToolBoard").GetComponent<ToolBoard>().FillFuelCL < 0.02f);
		Run("frames 300");
		Assert.Equal(Config.stepRefuel, Config.Step);
		Assert.True(Find("Refuel").activeInHierarchy);
		Assert.Equal(1f, PlayerPrefs.GetFloat("fuel", -1));
		Assert.Equal(Config.DistanceKM, PlayerPrefs.GetFloat("distancekm", -1));
		Assert.Equal(Config.MaxSpeed, PlayerPrefs.GetFloat("maxspeed", -1));
		// The saved z lies between the car's z at frame 60 and where it stopped.
		Assert.InRange(PlayerPrefs.GetFloat("lastposZ", -1), z, Car.position.z);
		Run("frames 300", "click GoFuelButton", "frames 60");
		Assert.Equal(Config.stepInGame, Config.Step);
		Assert.True(Speed > 1);
	}

	// 18
	[Fact]
	public void PausePausesResumeGoesOnHomeOpensTheMenu()
	{
		Drive("axis Vertical 1", "frames 30");
		string shown = Run("press PauseBT", "frames 2", "show");
		Assert.Equal(Config.stepPause, Config.Step);
		// Pausing sets timeScale to 0, so the car stays exactly where it was through 30 frames.
		Assert.Equal(0f, Time.timeScale);
		Assert.Contains("gui Label \"Pause\"", shown);
		Vector3 p = Car.position;
		Run("frames 30");
		Assert.Equal(p, Car.position);
		Run("click ResumeButton", "frames 30");
		Assert.Equal(Config.stepInGame, Config.Step);
		Assert.False(Find("PauseUI").activeSelf);
		Assert.NotEqual(p, Car.position);
		Run("press PauseBT", "frames 2", "click HomeButton", "frames 1");
		Assert.Equal("Menu", SceneManager.GetActiveScene().name);
		// Going home from the pause restores timeScale to 1.
		Assert.Equal(1f, Time.timeScale);
		NoErrors();
	}

	// 19
	[Fact]
	public void MapButtonOpensAndClosesTheMap()
	{
		// The click goes down and up on the map button's screen point.
		Drive("mouse 780 470 down", "frames 1", "mouse 780 470 up", "frames 1");
		MapGui map = Find("MapButton").GetComponent<MapGui>();
		Assert.True(map.enabled);
		// GUI.Drawn records what was drawn, and the map texture must be among it.
		Assert.Contains(GUI.Drawn, r => r.texture == "map");
		// A click anywhere else closes the map.
		Run("mouse 100 100 down", "frames 1", "mouse 100 100 up", "frames 1");
		Assert.False(map.enabled);
		NoErrors();
	}

	// 20
	[Fact]
	public void GarageButtonSavesAndOpensTheGarage()
	{
		Drive("axis Vertical 1", "frames 60");
		float z = Car.position.z;
		Run("press GarageBT", "frames 2");
		Assert.Equal("Garage", SceneManager.GetActiveScene().name);
		Assert.True(PlayerPrefs.GetFloat("distancekm", -1) > 0);
		// The saved z is within 1 unit of where the car was when the button was pressed.
		Assert.InRange(PlayerPrefs.GetFloat("lastposZ", -1), z, z + 1);
	}

	// 21
	[Fact]
	public void DeepWaterFailsTheRun()
	{
		Drive(At("Player", new Vector3(-600, 0.75f, -570), 180), "axis Vertical 1", "frames 200");
		Assert.Equal(Config.stepFinFailed, Config.Step);
		Assert.True(Find("LostUI").activeInHierarchy);
		Assert.Contains("Don't fall in the water !", Run("show"));
	}

	/// <summary>
	/// Facing yaw 180, the car's right is -x. In the first row the car must end below -479.5 - 0.5
	/// = -480.
	/// </summary>
	[Theory]
	[InlineData(-479.5f, -560, 180, -0.5f)]	// the right wheels in the ford: slips right
	[InlineData(-470f, -560, 180, 0f)]		// beside the ford
	[InlineData(-600f, -645, 0, 0f)]		// into the lake through its tunnel
	public void ShallowWaterSlipsTheCarAndTunnelsAreExempt(float x, float z, float yaw, float slip)
	{
		Drive(At("Player", new Vector3(x, 0.75f, z), yaw), "axis Vertical 1", "frames 240");
		Assert.Equal(Config.stepInGame, Config.Step);
		if (slip == 0)
			Assert.Equal(x, Car.position.x, 2);
		else
			Assert.True(Car.position.x < x + slip);
	}

	// 22
	[Fact]
	public void WrongWayWarnsThenTurnsTheCarRound()
	{
		Mission();
		Assert.Equal(Config.mstepInGame, Config.MissionStep);
		Run(At("Player", Car.position, 180), "axis Vertical 0.3", "frames 100");
		Assert.Contains("text WrongWayText", Run("show"));
		// After 100 frames the car still faces 180, and the turn-round comes only in the 180
		// frames that follow.
		Assert.Equal(180, Car.eulerAngles.y, 1);
		Run("frames 180");
		Assert.False(Find("WrongWay").activeSelf);
		Assert.Equal(0, Mathf.DeltaAngle(0, Car.eulerAngles.y), 1);
		NoErrors();
	}

	// 19, 20: during a mission the map and the garage are not offered
	[Fact]
	public void NoMapNorGarageDuringAMission()
	{
		string shown = Mission("mouse 780 470 down", "frames 1", "show");
		Assert.False(Find("MapButton").GetComponent<MapGui>().enabled);
		Assert.DoesNotContain("GarageBT", shown);
		Assert.Contains("PauseBT", shown);
	}

	// 23
	[Fact]
	public void PoliceToggleTurnsLightsAndSirenOnAndOff()
	{
		Drive();
		// The call's output echoes the new state, and a second call switches it back.
		Assert.Contains("SetGyro -> True", Run("call Player GyroManage.SetGyro", "frames 10"));
		Gyrophare g = Find("Gyrophare1").GetComponent<Gyrophare>();
		// The red and blue lights' brightness differ while the lights are on.
		Assert.True(g.enabled && g.red.enabled && g.red.brightness != g.blue.brightness);
		Assert.True(Find("Siren").GetComponent<AudioSource>().isPlaying);
		Assert.Contains("SetGyro -> False", Run("call Player GyroManage.SetGyro"));
		Assert.False(g.enabled || g.red.enabled);
		Assert.False(Find("Siren").GetComponent<AudioSource>().isPlaying);
	}

	// 24
	[Fact]
	public void TrafficDrivesAndCrashesWhenHitHard()
	{
		Drive();
		TSSimpleCar car = Find("TrafficCar0").GetComponent<TSSimpleCar>();
		// come near, it goes real with the speed it had as an imposter
		Run(At("Player", car.transform.position + new Vector3(-8, 0.75f, 15)));
		// This waits up to 100 frames for the car to leave its simplified physics.
		for (int f = 0; f < 100 && car.superSimplePhysics; f++)
			Run("frames 1");
		Assert.True(car.GetComponent<Rigidbody>().velocity.magnitude > 4);
		// followed closely, it drives on its wheels and takes its lane's corner at (400, -200)
		for (int f = 0; f < 200 && car.transform.position.z > -240; f++)
			Run(At("Player", car.transform.position + new Vector3(-8, 0.75f, 15)), "frames 10");
		Assert.False(car.superSimplePhysics);
		Assert.InRange(car.transform.position.x, 395, 415);
		Assert.InRange(car.transform.eulerAngles.y, 170, 190);
		// The player is put 40 units down the car's path, facing +z at full throttle, so the two
		// meet head on.
		Run(At("Player", car.transform.position + new Vector3(0, 0.75f, -40)), "axis Vertical 1");
		for (int f = 0; f < 240 && !car.crashed; f++)
			Run("frames 1");
		Assert.True(car.crashed);
		Assert.True(car.crashedSmokes.gameObject.activeSelf && car.crashedSmokes.GetComponent<AudioSource>().isPlaying);
		// The player is moved 15 units aside, and the crashed car is left to stop on its own
		// brakes.
		Run(At("Player", car.transform.position + new Vector3(15, 0.75f, 0)), "axis Vertical 0", "frames 250");
		Assert.True(car.GetComponent<Rigidbody>().velocity.magnitude < 0.1f);	// the crashed car's brakes stop it
		// Only the car that was hit is marked crashed.
		Assert.False(Find("TrafficCar1").GetComponent<TSSimpleCar>().crashed);
		NoErrors();
	}

	[Fact]
	public void AiCarsComeNearThePlayerAndGoOnceLeftBehind()
	{
		Drive();
		// The AI car stays inactive until the player comes near (-300, -140).
		Assert.False(Find("AICar0").activeSelf);
		Run(At("Player", new Vector3(-300, 0.75f, -140)), "frames 2");
		Assert.True(Find("AICar0").activeSelf);
		Run("frames 900");
		Assert.True(Find("AICar0").transform.position.z < -150);
		Run("frames 300");
		// After 1200 frames in all, the left-behind car is gone from the scene.
		Assert.Null(Find("AICar0"));
	}

	// 25
	[Fact]
	public void BoundaryPushesBackAndObjectsShowByDistance()
	{
		Drive(At("Player", new Vector3(0, 0.75f, 250)), "frames 70");
		// Near the origin, no edge warning shows and the distance-shown objects are active. Detail
		// only comes on at the later point.
		Assert.False(Find("LimitEdge").activeSelf);
		Assert.True(Find("DistanceObject").activeSelf && Find("DistanceObjectMini").activeSelf && Find("DistanceObjectTrack").activeSelf);
		Assert.False(Find("Detail").activeSelf);
		Run(At("Player", new Vector3(0, 0.75f, -480)), "frames 70");
		Assert.False(Find("DistanceObject").activeSelf || Find("DistanceObjectMission").activeSelf);
		Assert.True(Find("Detail").activeSelf);
		Run(At("Player", new Vector3(1460, 0.75f, 0), 90), "frames 70");
		// Driving toward x = 1460 facing +x, the boundary pushes the car back at more than 10
		// units a second along -x.
		Assert.True(Config.MyPlayer.GetComponent<Rigidbody>().velocity.x < -10);
		Assert.True(Find("LimitEdge").activeSelf);
		// Camera layer 13 is culled at 100 units.
		Assert.Equal(100, Camera.main.layerCullDistances[13]);
	}

	// 27
	[Fact]
	public void CarControlDrivesWithTheArrowKeysShiftsGearsAndRaisesItsPitch()
	{
		Drive("axis Vertical 1", "axis Horizontal 1", "frames 30");
		CarControl car = Find("CarControl").GetComponent<CarControl>();
		// Full steer sets the front wheel to 30 degrees.
		Assert.Equal(30f, car.FrontLeftWheel.steerAngle);
		Assert.InRange(car.transform.eulerAngles.y, 3, 30);	// turned right
		Assert.Equal(0, car.CurrentGear);
		Assert.True(car.engineAudio.isPlaying);	// marked play-on-awake: on from the scene's start
		float pitch = car.engineAudio.pitch;
		Run("axis Horizontal 0", "frames 400");
		Assert.True(car.transform.position.z > 550);
		// Sideways velocity stays within 0.1, so the car does not slide.
		Assert.InRange(Vector3.Dot(car.GetComponent<Rigidbody>().velocity, car.transform.right), -0.1f, 0.1f);	// no sideways slide
		Assert.True(car.CurrentGear >= 1);
		Assert.True(car.engineAudio.pitch > pitch);
		NoErrors();
	}

	// 26
	[Fact]
	public void ToastShowsAndHidesAfterFourSeconds()
	{
		Drive();
		// The call is followed by one frame and "show", and the toast's text is read from the
		// output.
		Assert.Contains("text ToastText: hello", Run("call Toast Toast.showToast hello", "frames 1", "show"));
		// 236 frames after the call the toast is still shown, and by 246 it is gone. Four seconds
		// is 240 frames.
		Run("frames 235");
		Assert.True(Find("Toast").activeSelf);
		Run("frames 10");
		Assert.False(Find("Toast").activeSelf);
	}
}
