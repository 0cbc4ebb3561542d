/*
 * Exercises the drift career in the Game scene. Launch briefs a mission from the missions list and
 * presses GO. PlaceRoute then either teleports the car through the track's nodes with a chosen
 * drift score, or DriveLap steers it round the lap frame by frame. Assertions read the static
 * Config step and score fields, PlayerPrefs for saved stars, coins and achievements, and the text,
 * sprites and visibility of named UI objects. Several tests set PlayerPrefs before the scene
 * starts so the missions list and the tutorial read them when they load.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

// The drift career's jobs (JOBS.md 28-32): the missions list, the briefing, the drift track missions, the win and the loss.
public class CareerTests : SceneTest {

	static Transform Car { get { return Config.MyPlayer.transform; } }
	static TrackMain Track { get { return Object.FindObjectOfType<TrackMain>(); } }
	/// <summary>
	/// First throws if no spot in the scene has that ID.
	/// </summary>
	static StartMission Spot(int id) { return Object.FindObjectsOfType<StartMission>().First(s => s.ID == id); }
	static string Text(string path) { return Find(path).GetComponent<Text>().text; }
	static bool Shown(string path) { return Find(path).activeInHierarchy; }
	/// <summary>
	/// Star sprites are told apart by name, either "staron" or "staroff".
	/// </summary>
	static string Star(string path) { return Find(path).GetComponent<Image>().sprite.name; }

	/// <summary>
	/// Unlike the mission tests' At, this keeps the point's own y. It uses the invariant culture so
	/// the numbers parse under any locale.
	/// </summary>
	static string At(Vector3 p, float yaw)
	{
		return string.Format(CultureInfo.InvariantCulture, "place Player {0} {1} {2} {3}", p.x, p.y, p.z, yaw);
	}

	// Opens the Game scene (it starts on the missions list), briefs mission n, then launches it with GO.
	void Launch(int n)
	{
		Host.Start("Game");
		// The briefing needs 300 frames before GO can be pressed. At 70 frames the GoButton is
		// still hidden.
		Run("frames 30", "click Mission" + n, "frames 300", "click GoButton", "frames 1");
	}

	// The first throttle starts the race; the car is then put just past each node in turn, with pts drift points before the last.
	void PlaceRoute(int pts)
	{
		// The throttle pulse starts the race before any teleport.
		Run("axis Vertical 1", "frames 1", "axis Vertical 0");
		// trackPath's children are the nodes, in order.
		Transform[] nodes = Track.trackPath.Cast<Transform>().ToArray();
		foreach (Transform n in nodes) {
			// The drift total is set just before the last node, so the finish reads exactly pts.
			// For example, pts = 1400 on a goal of 1500 leaves a shortfall of 100.
			if (n == nodes[nodes.Length - 1]) {
				Config.MyPlayer.carPhysics.driftPointTotal = pts;
				Track.GetDriftPoint();
			}
			// The car is put 2 units past each node along its forward, so each node counts as
			// passed, and it takes the node's yaw.
			Run(At(n.position + n.forward * 2, n.eulerAngles.y), "frames 1");
		}
	}

	// Drives the lap, steering at the next node; drifting weaves with handbrake pulses.
	void DriveLap(bool drift)
	{
		Run("axis Vertical 1");
		// The loop runs while Step is 1 or 5 and stops once the lap ends, or after 6000 frames.
		for (int f = 0; f < 6000 && (Config.Step == 1 || Config.Step == 5); f++) {
			Vector3 d = Track.goalNode.position - Car.position;
			// ang is the signed turn from the car's heading to the goal node. When drifting it is
			// offset by +35 for frames 0 to 49, then -35 for frames 50 to 99, and so on.
			float ang = Mathf.DeltaAngle(Car.eulerAngles.y, Mathf.Atan2(d.x, d.z) * Mathf.Rad2Deg) + (drift ? ((f / 50) % 2 == 0 ? 35 : -35) : 0);
			// A 15-degree error gives full steering. For example, 6 degrees gives 0.4, and 30
			// degrees is clamped to 1.
			Run(string.Format(CultureInfo.InvariantCulture, "axis Horizontal {0}", Mathf.Clamp(ang / 15f, -1f, 1f)));
			// Drifting also pulls the handbrake on every 25th frame.
			if (drift && f % 25 == 0)
				Run("button Brake");
			Run("frames 1");
		}
		Run("axis Vertical 0", "axis Horizontal 0");
	}


	// 28
	[Fact]
	public void MissionsListShowsEntriesAndUnlocksAfterVideo()
	{
		// Saved before the scene loads. Two stars for mission 1 shows as staron, staron, staroff.
		PlayerPrefs.SetInt("mission_1", 2);
		Host.Start("Game");
		string shown = Run("frames 30", "show");
		Assert.Equal(Config.stepShowMissions, Config.Step);
		Assert.True(Shown("MissionsUI"));
		Assert.Contains("text Goal: 1 500", shown);
		Assert.Equal("1", Text("Mission1/Number"));
		Assert.Equal(new[] { "staron", "staron", "staroff" }, new[] { Star("Mission1/Star1"), Star("Mission1/Star2"), Star("Mission1/Star3") });
		// The mission after the last one played is tinted green.
		Assert.Equal(new Color(0.4f, 1f, 0.4f), Find("Mission2/Image").GetComponent<Image>().color);	// the next one to play
		Assert.True(Shown("Mission6/Locked"));
		Assert.Equal("", Text("Mission6/Goal"));
		// While locked, the list entry is not interactable and its goal text is empty.
		Assert.Contains("can't press Mission6 (not interactable)", Run("click Mission6"));
		Run("click Mission6/Unlock");
		Assert.False(Shown("Mission6/Locked"));
		Assert.False(Shown("Mission6/Unlock"));
		Assert.Equal("7 500", Text("Mission6/Goal"));
		Run("click CloseMissions", "frames 1");
		Assert.False(Shown("MissionsUI"));
		// Closing the list leaves free drive not yet started, not stepInGame.
		Assert.Equal(Config.stepInGameButNotReady, Config.Step);
		NoErrors();
	}

	// 29
	[Fact]
	public void BriefingLaunchesTheTrackAndAbortGoesBackToTheSpot()
	{
		Host.Start("Game");
		// 70 frames in, the briefing is shown but GO is still hidden.
		Run("frames 30", "click Mission1", "frames 70");
		Assert.Equal(Config.stepLoadingMission, Config.Step);
		Assert.Equal("- 任务 1 - ", Text("NbMission"));
		Assert.Equal("码头赛道", Text("NameMission"));
		Assert.Equal("圈数 : 1", Text("Laps"));
		Assert.Equal("时间 : 01:20", Text("Time"));
		Assert.Equal("1 500", Text("DriftPointGoal"));
		Assert.False(Shown("GoButton"));
		// Abort puts the mission step back to 0 and the car at one of the spots' ReSpawn points.
		Run("click AbortButton", "frames 1");
		Assert.Equal(0, Config.MissionStep);
		Assert.False(Shown("LoadingMission"));
		Assert.Contains(Object.FindObjectsOfType<StartMission>(), s => s.ReSpawn.position == Car.position);
		Run("press MissionsBT", "frames 2", "click Mission1", "frames 300", "click GoButton", "frames 1");
		// A launched mission starts at the spot's SpawnStart, not its ReSpawn.
		Assert.Equal(Spot(1).SpawnStart.position, Car.position);
		Assert.Equal(2, Config.MissionStep);
		Assert.NotNull(GameObject.Find("M1-prefab"));
		Assert.Equal("码头赛道", Track.LedSign.text);
		Assert.False(Shown("CarDamage"));
		NoErrors();
	}

	// 30
	[Fact]
	public void DriftingTheLapWinsThreeStars()
	{
		Launch(1);
		DriveLap(true);
		Assert.Equal(Config.stepWinMission, Config.Step);
		Assert.Equal("Finish!", Track.LedSign.text);
		Assert.Equal("1/1", Text("RaceLap"));
		Run("frames 300");
		// A real drifted lap must score at least 1800, the three-star mark.
		Assert.True(Config.currentScore >= 1800);
		Assert.Equal(3, Config.winNbStar);
		Assert.True(Shown("WinUI"));
		NoErrors();
	}

	[Theory]
	[InlineData(1400, 0)]
	[InlineData(1600, 1)]
	[InlineData(1700, 2)]
	[InlineData(1800, 3)]
	public void StarsFollowTheGoalAndItsBonusThresholds(int points, int stars)
	{
		Launch(1);
		PlaceRoute(points);
		Run("frames 100");
		// On the 1500 goal, 1600 gives 1 star, 1700 gives 2 and 1800 gives 3. 1400 falls 100
		// short, which is the number in the failure text below.
		Assert.Equal(stars, PlayerPrefs.GetInt("mission_1", 0));
		if (stars == 0)
			Assert.Equal("漂移点数不足 : <color=orange>100</color> 点数不足", Text("FailedExplication"));
	}

	[Fact]
	public void TimeUpLoses()
	{
		Launch(1);
		// The limit is 01:20, or 4800 frames at 60 frames a second. After 4791 frames the run is
		// still on, and by 4871 it has failed.
		Run("axis Vertical 1", "frames 1", "axis Vertical 0", "frames 4790");
		Assert.Equal(Config.stepInGame, Config.Step);
		Run("frames 80");
		Assert.Equal(Config.stepFinFailed, Config.Step);
		Assert.Equal("Time is up !", Text("FailedExplication"));
		NoErrors();
	}

	[Fact]
	public void WrongWayWarnsThenTurnsTheCarBack()
	{
		Launch(1);
		// The car is turned to face back down the track before the race starts.
		Run(At(Car.position, 180), "axis Vertical 1", "frames 1", "axis Vertical 0", "frames 100");
		Assert.True(Shown("WrongWay"));
		Run("frames 200");
		Assert.False(Shown("WrongWay"));
		// After the warning, the car is turned to within 5 degrees of the first node.
		Assert.True(Vector3.Angle(Car.forward, Track.firstNode.position - Car.position) < 5);
	}

	[Fact]
	public void InRoundThreeTwoCrashesLose()
	{
		// Finishing mission 16 with a star unlocks 17, whose round shows the damage gauge.
		PlayerPrefs.SetInt("mission_16", 1);
		Launch(17);
		Assert.True(Shown("CarDamage"));
		Vector3 start = Car.position, wall = GameObject.Find("M1-prefab/Barrier").transform.position;
		// The first hit on the barrier costs half the car. The 130 frames spent back at the start
		// let it settle before the second hit ends the run.
		Run("axis Vertical 1", "frames 1", "axis Vertical 0", At(wall, 0), "frames 2", At(start, 0), "frames 130");
		Assert.Equal(0.5f, Config.MyPlayer.carPhysics.CarDamage);
		Assert.False(Shown("M1-prefab/CrashedSmokes"));
		Run(At(wall, 0), "frames 70");
		Assert.True(Shown("M1-prefab/CrashedSmokes"));
		Assert.Equal("Your car is badly damaged...", Text("FailedExplication"));
		NoErrors();
	}

	// 31
	[Fact]
	public void WinSavesStarsAndCoinsThenContinuesToTheList()
	{
		Launch(1);
		PlaceRoute(1800);
		Run("frames 300");
		Assert.Equal(3, PlayerPrefs.GetInt("mission_1"));
		// The win coins go to both PlayerPrefs and the WinUI total.
		Assert.Equal(600, PlayerPrefs.GetInt("coins"));	// 500 and the 3-star bonus of 20%
		Assert.Equal("600", Text("WinUI/TotalCoins"));
		Assert.Equal("staron", Star("WinUI/Star3"));
		Assert.Equal(Vector3.one, Find("WinUI/Star3").transform.localScale);
		Run("click ContinueButton", "frames 2");
		Assert.Null(GameObject.Find("M1-prefab"));
		Assert.Equal(0, Config.MissionStep);
		Assert.True(Shown("MissionsUI"));
		Assert.Equal("staron", Star("Mission1/Star3"));
		NoErrors();
	}

	[Fact]
	public void WinKeepsTheBestStarsUnlocksAnAchievementAndRetries()
	{
		// The saved best of 3 stars is kept after a 1-star run.
		PlayerPrefs.SetInt("mission_1", 3);
		PlayerPrefs.SetInt("coins", 1200);
		Launch(1);
		PlaceRoute(1600);
		Run("frames 100");
		Assert.Equal(3, PlayerPrefs.GetInt("mission_1"));
		// 1200 + 500 = 1700, so a one-star win adds the base 500 with no bonus.
		Assert.Equal(1700, Config.COINS);
		Assert.Equal(1, PlayerPrefs.GetInt("achiev1"));
		Assert.Equal(0, PlayerPrefs.GetInt("achiev2"));
		Run("click WinRetryButton", "frames 200");
		Assert.Equal(Config.stepLoadingMission, Config.Step);
		Assert.True(Shown("Briefing"));
		Assert.Null(GameObject.Find("M1-prefab"));
		Assert.NotNull(GameObject.Find("Achievement(Clone)"));
		NoErrors();
	}

	// 32
	[Fact]
	public void LostMissionRetriesOrAborts()
	{
		Launch(1);
		PlaceRoute(0);
		Run("frames 100");
		Assert.Equal("重试", Text("RetryText"));
		Run("click LostRetryButton", "frames 70");
		Assert.True(Shown("Briefing"));
		// After 70 + 240 = 310 frames of briefing, GO is shown again.
		Run("frames 240", "click GoButton", "frames 1");
		PlaceRoute(0);
		Run("frames 100", "click AbortMissionButton", "frames 1");
		// Abort returns the car to the spot's ReSpawn and removes the track prefab.
		Assert.Equal(Spot(1).ReSpawn.position, Car.position);
		Assert.Equal(0, Config.MissionStep);
		Assert.Null(GameObject.Find("M1-prefab"));
		NoErrors();
	}

	[Fact]
	public void LostInFreeDriveRevivesOrGoesHome()
	{
		Host.Start("Game");
		// LostMission is called directly while no mission is running, so the lost screen offers a
		// revive and no abort.
		Run("frames 30", "click CloseMissions", "place Player 100 0.75 100", "call Missions ManageMission.LostMission", "frames 70");
		Assert.Equal("复活", Text("RetryText"));
		Assert.False(Shown("AbortMissionButton"));
		Run("click LostRetryButton", "frames 1");
		Assert.Equal(Config.stepInGameButNotReady, Config.Step);
		Assert.Contains(Object.FindObjectsOfType<StartMission>(), s => s.ReSpawn.position == Car.position);
		Run("call Missions ManageMission.LostMission", "frames 70", "click LostHomeButton", "frames 2");
		Assert.Equal("Menu", SceneManager.GetActiveScene().name);
		NoErrors();
	}

	// Job 26: the track's first-run hint shows on the first two plays only, and hides after 14 s.
	[Theory]
	[InlineData(1, true)]
	[InlineData(2, false)]
	public void FirstRunHintShowsOnFirstTwoPlays(int played, bool shown)
	{
		// The hint shows while fewer than two plays are recorded, and either way the count is left
		// at 2.
		PlayerPrefs.SetInt("tutorial", played);
		Launch(1);
		Assert.Equal(shown, Find("TrackTuto") != null);
		Assert.Equal(2, PlayerPrefs.GetInt("tutorial"));
		// 900 frames is 15 s, past the hint's 14 s.
		Run("frames 900");
		Assert.Null(Find("TrackTuto"));
		NoErrors();
	}
}
