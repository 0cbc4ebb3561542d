using System.Globalization;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

// The helicopter's wolves, tutorial and rockets (JOBS.md 43-45), each started from its scene as the designer tests one.
public class HeliCombatTests : SceneTest {

	static Write Hud { get { return Camera.main.GetComponent<Write>(); } }

	static string At(float x, float y, float z)
	{
		return string.Format(CultureInfo.InvariantCulture, "place Player {0} {1} {2} 0", x, y, z);
	}

	// Runs up to n frames, until all three animals are out.
	void HerdOut(int n)
	{
		for (int f = 0; f < n && Config.currentScore < 3; f += 30)
			Run("frames 30");
		Assert.Equal(3, Config.currentScore);
	}

	// 43
	[Fact]
	public void WolvesAttackTheNearingHelicopterThenRunTheirWayOutAndAllOutWins()
	{
		Host.Start("Mission19");
		Run("frames 10", At(0, 10, 30), "frames 10");
		Animation wolf = Find("Animal1").GetComponent<Animation>();
		Assert.True(wolf.IsPlaying("standBite"));
		Run(At(0, 10, 45), "frames 60");
		Assert.True(wolf.IsPlaying("run"));
		Assert.True(Find("Animal1").transform.position.z > 62);
		HerdOut(1800);
		Assert.True(Find("Animal1").transform.position.z > 190);
		Won(3);
	}

	[Fact]
	public void HittingAWolfKillsItAndCostsAStar()
	{
		Host.Start("Mission19");
		Run("frames 10", At(0, 1, 59), "frames 5", At(0, 10, 40), "frames 5");
		Assert.True(Find("Animal1").GetComponent<Animation>().IsPlaying("death"));
		Assert.Equal(1f, Config.currentScore2);
		HerdOut(1800);
		Assert.InRange(Find("Animal1").transform.position.z, 55f, 65f);
		Won(2);
	}

	// Frames run until the tutorial reaches that step (at most 1000).
	int Until(Tutorial tuto, int step)
	{
		int n = 0;
		for (; tuto.Step < step && n < 1000; n++)
			Run("frames 1");
		return n;
	}

	// 44
	[Fact]
	public void TutorialStepsGoOnAsThePilotDoesEachThenTheRingsAndThePadWin()
	{
		Host.Start("Mission33");
		Tutorial tuto = Find("Mission").GetComponent<Tutorial>();
		Run("frames 200");
		Assert.StartsWith("Hello new", Hud.InstructionText.text);
		Run("mouse 400 240 down", "frames 1", "mouse 400 240 up", "frames 1", "mouse 400 240 down", "frames 1", "mouse 400 240 up", "frames 300");
		Assert.Equal(2, tuto.Step);
		Assert.StartsWith("First touch and slide", Hud.InstructionText.text);
		Run("mouse 400 240 down", "frames 1", "mouse 440 250 down", "frames 1", "mouse 440 250 up");	// a drag on the centre pad
		Assert.InRange(Until(tuto, 3), 0, 100);	// on after 6 s, as the pilot looked round (12 s else)
		Until(tuto, 4);
		string[] axes = { "Altitude", "Strafe", "Horizontal", "Vertical" };
		string[] hints = { "Then use the 'left control'", "Use the 'horizontal left", "Then use the 'horizontal right", "Finaly, use the 'vertical" };
		for (int i = 0; i < 4; i++) {
			int step = tuto.Step;
			Run("axis " + axes[i] + " 0.3", "frames 300");
			Assert.StartsWith(hints[i], Hud.InstructionText.text);
			Assert.InRange(300 + Until(tuto, step + 1), 355, 370);	// on after 6 s, as the pilot did it (12 s else)
			Run("axis " + axes[i] + " 0");
			Until(tuto, step + 2);
		}
		Until(tuto, 12);
		Assert.False(tuto.isActive);
		Assert.Equal(new Vector3(0, 1, -40), Config.MyPlayer.transform.position);	// no ring passed yet: back at the start
		Run(At(0, 2, 58), "frames 3", At(0, 2, 118), "frames 3");
		Assert.False(Find("EndMission").GetComponent<Clignote>().isWarning);
		Run(At(0, 2, 178), "frames 3");
		Assert.True(Find("EndMission").GetComponent<Clignote>().isWarning);
		Run(At(0, 4, -20), "axis Altitude -1", "frames 120", "axis Altitude 0");
		Won(1);
	}

	// 45
	[Fact]
	public void RocketsHitTheNearestLivingTargetAndKillIt()
	{
		Host.Start("Mission40");
		NoEscapeOne car = Find("FleeingCar").GetComponent<NoEscapeOne>();
		DemolitionHeliOne tower = Find("Tower").GetComponent<DemolitionHeliOne>();
		Run("frames 10", "axis Altitude 1", "frames 60", "axis Altitude 0", "button Fire1", "frames 1");
		Assert.Equal(car.transform, Object.FindObjectOfType<Rocket>().currentTarget);
		Run("frames 150");
		Assert.True(car.isDead && !tower.isDead);
		Assert.Equal(1, Config.currentScore);
		Run("place Player 0 11 0 90", "frames 2", "button Fire1", "frames 1");	// turned to the tower, the car 50 m off the nose
		Assert.Equal(tower.transform, Object.FindObjectOfType<Rocket>().currentTarget);
		Run("frames 200");
		Assert.True(tower.isDead);
		Assert.Equal(2, Config.currentScore);
		NoErrors();
	}

	[Fact]
	public void FourShotsTwoSecondsApartThenTheLauncherReloads()
	{
		Host.Start("Mission40");
		GameObject[] slots = { Find("Missile1"), Find("Missile2"), Find("Missile3"), Find("Missile4") };
		Run("frames 10", "axis Altitude 1", "frames 60", "axis Altitude 0", "button Fire1", "frames 60", "button Fire1", "frames 1");
		Assert.False(slots[0].activeSelf);
		Assert.True(slots[1].activeSelf);	// still cooling down: no second shot
		Run("frames 65");
		for (int i = 1; i < 4; i++)
			Run("button Fire1", "frames " + (i < 3 ? 125 : 80));
		Assert.DoesNotContain(slots, s => s.activeSelf);
		Run("frames 15");	// 1.5 s after the fourth shot: all four back
		Assert.All(slots, s => Assert.True(s.activeSelf));
		NoErrors();
	}
}
