/*
 * Drives the older car missions through the host's text commands. Launch opens a Mission scene and
 * gives the throttle pulse that starts the run, so it must come before Route or Ram. Route and Ram
 * then move the player's car by teleporting it and running frames, and each test reads what the
 * scene's scripts leave in the static Config fields (Step, currentScore, currentScore2, winScore,
 * CarDamage) and in the HUD text from "show". Most cases end with the inherited Won or Lost check,
 * and the coin test also reads PlayerPrefs.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

// The older car missions (JOBS.md 33-37), each started from its scene Mission<type> as the designer tests one.
public class CarMissionTests : SceneTest {

	/// <summary>
	/// A property, so it is looked up through Config on every use and follows whichever player the
	/// scene most recently started with.
	/// </summary>
	static Transform Car { get { return Config.MyPlayer.transform; } }
	static Write Hud { get { return Camera.main.GetComponent<Write>(); } }

	/// <summary>
	/// InvariantCulture keeps a dot as the decimal mark, so the command parses under any locale.
	/// The height is fixed at 0.75, so At(-6, 80) gives "place Player -6 0.75 80 0".
	/// </summary>
	static string At(float x, float z, float yaw = 0)
	{
		return string.Format(CultureInfo.InvariantCulture, "place Player {0} 0.75 {1} {2}", x, z, yaw);
	}

	// Opens the mission's scene, closes the missions list it opens on, and gives the first throttle that starts the run.
	void Launch(int type)
	{
		// For example, Launch(5) opens the scene "Mission5".
		Host.Start("Mission" + type);
		// The one-frame throttle pulse is what moves Step to stepInGame, which the next line
		// checks.
		Run("frames 30", "click CloseMissions", "axis Vertical 1", "frames 1", "axis Vertical 0");
		Assert.Equal(Config.stepInGame, Config.Step);
	}

	// The car put at each (x, z) in turn, a few frames each.
	void Route(params float[] xz)
	{
		// Values are read as (x, z) pairs, so the list needs an even length. Route(0, 40, -6, 80)
		// puts the car at (0, 40) and then at (-6, 80), with three frames at each.
		for (int i = 0; i < xz.Length; i += 2)
			Run(At(xz[i], xz[i + 1]), "frames 3");
	}

	// Keeps the car on the other car for up to n frames, until the run ends.
	void Ram(string other, int n)
	{
		// The other car is found once, but its position and yaw are read again each frame. The
		// player is kept 2 units behind it along world z, not along its heading, and the loop
		// stops early once Step leaves 1.
		Transform t = Find(other).transform;
		for (int f = 0; f < n && Config.Step == 1; f++)
			Run(At(t.position.x, t.position.z - 2, t.eulerAngles.y), "frames 1");
	}


	// 33
	[Fact]
	public void SlalomThroughTheRingsInOrderWinsOnTime()
	{
		Launch(5);
		Route(0, 40, -6, 80, 4, 100, 6, 120, -6, 160);
		// EndMission only starts flashing once the car reaches the last point at (0, 200), which
		// the next two lines show.
		Assert.False(Find("EndMission").GetComponent<Clignote>().isWarning);
		Route(0, 200);
		Assert.True(Find("EndMission").GetComponent<Clignote>().isWarning);
		Assert.Equal(1, Config.currentScore);	// the star found
		// winScore is a string and is parsed with the invariant culture to match how At formats
		// numbers.
		Assert.InRange(float.Parse(Config.winScore, CultureInfo.InvariantCulture), 0.1f, 1f);
		Won(3);
		Assert.Equal(520, PlayerPrefs.GetInt("coins"));	// 400 and the 3-star bonus of star3 %
	}

	[Theory]
	[InlineData("Cone0", 0, 2)]
	[InlineData("Grass1", 0, 2)]
	[InlineData(null, 1900, 1)]
	public void SlalomConesGrassOrTimeCostStarsAndRingsCountOnlyInOrder(string touched, int wait, int stars)
	{
		Launch(5);
		// Going to the second ring's spot first leaves Ring2 active, so a ring reached out of
		// order is not counted.
		Route(-6, 80);
		Assert.True(Find("Ring2").activeSelf);
		if (touched != null)
			Route(Find(touched).transform.position.x, Find(touched).transform.position.z);
		// The null row waits 1900 extra frames and costs time instead of a touch: 660 + 1900 =
		// 2560 frames before the full route.
		Run("frames " + (660 + wait));
		Assert.Contains(touched != null ? "Touched Cone : YES" : "Touched Cone : NO", Run("show"));
		Route(0, 40, -6, 80, 6, 120, -6, 160, 0, 200);
		Won(stars);
	}

	[Fact]
	public void SlalomEndsInTheLake()
	{
		Launch(5);
		// Facing yaw 180 at (-600, -570) and driving for 200 frames takes the car into the lake.
		Run(At(-600, -570, 180), "axis Vertical 1", "frames 200");
		Assert.Equal(Config.stepFinFailed, Config.Step);
		Assert.Contains("Don't fall in the water !", Run("show"));
	}

	// 34
	[Fact]
	public void RaceFinishingTheLapsFirstWinsThreeStars()
	{
		Launch(24);
		// After 300 frames the AI cars are already ahead. Teleporting to (0, 150) on the next line
		// then puts the player first.
		Assert.Contains("Position : 4th", Run("frames 300", "show"));	// the AI cars ahead
		Route(0, 150);
		Assert.Contains("Position : 1st", Run("show"));
		Route(150, 150, 150, -30, 0, -30);
		Assert.Equal(1, Config.currentScore);	// one lap done, the first ring lit again
		Assert.True(Find("Ring1").GetComponent<CheckWarn>().isActive);
		Route(0, 150, 150, 150, 150, -30, 0, -30);
		Assert.Equal("1", Config.winScore);
		Won(3);
	}

	[Fact]
	public void RaceLostWhenEveryAICarFinishesFirstAndMissedRingsDoNotCount()
	{
		Launch(24);
		// Jumping straight to (150, 150) skips a ring, so Ring2 is not lit.
		Route(150, 150);
		Assert.False(Find("Ring2").GetComponent<CheckWarn>().isActive);
		Assert.Contains("!! Wrong Way !!", Run(At(0, 0, 180), "frames 150", "show"));
		Run("frames 4000");
		Lost("You lost the race");
	}

	[Fact]
	public void RaceAICarsStoppedBrieflyGoOnWithoutReversingOrCrashing()
	{
		Launch(24);
		Run("frames 200");
		AICarController ai = Find("Racer0").GetComponent<AICarController>();
		// seven holds of 1.5 s, over 9 s in all, each followed by driving on
		for (int k = 0; k < 7; k++) {
			Transform t = ai.transform;
			// The place command here takes an explicit y as well as x, z and yaw, so the racer is
			// held exactly where it stands.
			string at = string.Format(CultureInfo.InvariantCulture, "place Racer0 {0} {1} {2} {3}", t.position.x, t.position.y, t.position.z, t.eulerAngles.y);
			// 90 frames of re-placing hold the car still for 1.5 s at 60 frames a second. It must
			// still drive forward (direction 1) afterwards.
			for (int f = 0; f < 90; f++)
				Run(at, "frames 1");
			Assert.Equal(1, ai.GetComponent<SimpleCarPhysic>().direction);
			Run("frames 90");
		}
		Assert.False(ai.IsCrashed);
	}

	[Fact]
	public void RaceAICarsSeeAWallAheadWhereverTheMissionIsPlaced()
	{
		Host.Start("Mission24");
		Transform root = Find("M124-prefab").transform;
		root.position = new Vector3(300, 0, 0);
		// After the root moves to x = 300, subtracting 300 from each child puts them back at their
		// old world positions. Only the mission's local frame shifts, so code that treats local
		// positions as world ones would look 300 units off.
		foreach (Transform c in root)
			c.position -= root.position;
		new GameObject("Wall").AddComponent<BoxCollider>().size = new Vector3(4, 4, 1);
		// The wall is 4 by 4 by 1 and is put at (0, 2, 5). Launch's steps are written out here
		// because Launch would reload the scene and lose the moved root and the wall.
		Run("place Wall 0 2 5", "frames 30", "click CloseMissions", "axis Vertical 1", "frames 1", "axis Vertical 0");
		AICarController ai = Find("Racer1").GetComponent<AICarController>();
		// This waits up to 60 frames for the AI to switch to avoidance.
		for (int f = 0; f < 60 && !ai.ignoreWaypointNow; f++)
			Run("frames 1");
		Assert.True(ai.ignoreWaypointNow);
	}

	// 35
	[Fact]
	public void ChaseStayingInContactArrestsTheCar()
	{
		Launch(32);
		Route(0, 120);
		Assert.Equal(1, Config.currentScore);	// a star found on the way
		Ram("Criminal", 400);
		Assert.Equal(100, Config.currentScore2);
		Assert.True(Find("Criminal").GetComponent<AIMain>().isFinnish);
		Won(2);
	}

	[Fact]
	public void ChaseFlashesTheSpeedCameraAndTheCriminalGetsAway()
	{
		Launch(32);
		RadarFlash flash = Object.FindObjectOfType<RadarFlash>();
		Run("frames 100");
		// White brightness above 0 shows the flash has fired, not just that it is enabled.
		Assert.True(flash.enableFlash && flash.white.brightness > 0);	// the criminal flashed at the start
		Run("frames 400", At(0, -20), "axis Vertical 1");
		for (int f = 0; f < 600 && !flash.enableFlash; f++)
			Run("frames 1");
		// This checks what triggered the flash: a speed above 32 within 80 units of the camera.
		Assert.True(Config.MyPlayer.carPhysics.Speed > 32 && Vector3.Distance(Car.position, flash.transform.position) < 80);
		Run("axis Vertical 0", "frames 2600");
		Lost("Criminal got away!");
	}

	[Fact]
	public void PoliceContactFillsTheArrestGaugeOrThePoliceGiveUp()
	{
		Launch(43);
		Ram("Police0", 150);
		// 150 frames of contact fill half the gauge. The next Ram fills it, and damage reaches 1.
		Assert.Contains("Arrest : 50 %", Run("show"));
		Ram("Police0", 300);
		Assert.Equal(1f, Config.CarDamage);
		Lost("You have been arrested!");
		// The second run in this test checks the other outcome: drive straight on until every
		// police car gives up.
		Launch(43);
		Run("axis Vertical 1", "frames 1300");
		Assert.True(Object.FindObjectsOfType<AICarController>().All(a => a.IsGiveUp));
		Assert.Equal("0", Config.winScore);
		Won(3);
	}

	[Fact]
	public void ContactWearsTheCriminalDownOrTimeRunsOut()
	{
		Launch(44);
		Ram("Criminal", 200);
		// Here Config.CarDamage tracks the criminal's wear. 200 frames of contact bring it to
		// between 0.3 and 0.4, and 400 frames bring it to 0, which wins.
		Assert.InRange(Config.CarDamage, 0.3f, 0.4f);
		Run("frames 3500");
		Lost("Criminal got away!");
		Launch(44);
		Ram("Criminal", 400);
		Assert.Equal(0f, Config.CarDamage);
		Won(3);
	}

	// 36
	[Fact]
	public void RescueStoppingAtTheBeaconInTimeWins()
	{
		Launch(31);
		Run("frames 60", At(150, 285), "frames 3");
		// The car reaches the beacon after about 60 frames, and winScore then reads about 39.
		Assert.InRange(float.Parse(Config.winScore, CultureInfo.InvariantCulture), 38.5f, 39.5f);
		Won(3);
	}

	[Theory]
	[InlineData(1200, 2)]
	[InlineData(1900, 1)]
	[InlineData(2400, 0)]
	public void RescueStarsFollowTheTimeLeftAndTheCarMustReachTheBeacon(int wait, int stars)
	{
		Launch(31);
		Run(At(150, 255), "frames 3");
		Assert.Equal(25, Config.currentScore);	// 45 m away (/ 1.8): not there yet
		Assert.Equal(Config.stepInGame, Config.Step);
		// The extra wait lowers the time left, and so the stars, in steps: 1200 frames gives 2
		// stars, 1900 gives 1, and 2400 leaves too little and loses.
		Run("frames " + wait, At(150, 285), "frames 3");
		if (stars > 0)
			Won(stars);
		else
			Lost("It is too late...");
	}

	// 37
	[Fact]
	public void DrivingTheBossToTheGpsPointWins()
	{
		Launch(46);
		Run("axis Vertical 1", "frames 600");
		string hud = Run("show");
		Assert.Contains("Violations : 3", hud);	// speeding, one violation per 3 s
		Assert.Contains("Maxspeed : 100 km/h", hud);
		Run("frames 100", "axis Vertical 0");
		Assert.Equal("3", Config.winScore);
		Won(2);
	}

	[Fact]
	public void BossCrashesCountOncePerCooldownAndEightViolationsLose()
	{
		Launch(46);
		// The car is placed on the boss's crash spot twice within a few frames, but only one crash
		// counts. 180 frames later, a second hit does count.
		Run(At(20, 57), "frames 2", At(20, 45), "frames 2", At(20, 57), "frames 2");
		Assert.Equal(1, Config.currentScore);
		Run(At(20, 45), "frames 180", At(20, 57), "frames 2");
		Assert.Equal(2, Config.currentScore);
		// From this point, 1500 frames of full throttle pile up violations until the eighth one
		// ends the run.
		Run(At(0, 0, 180), "axis Vertical 1", "frames 1500");
		Lost("You have committed 8 violations");
	}
}
