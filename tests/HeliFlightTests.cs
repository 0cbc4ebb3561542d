using System.Globalization;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

// The helicopter's flight (JOBS.md 38) and its missions (39-42), each started from its scene as the designer tests one.
public class HeliFlightTests : SceneTest {

	static Transform Heli { get { return Config.MyPlayer.transform; } }
	static HelicopterController Copter { get { return Config.MyPlayer.GetComponent<HelicopterController>(); } }

	static string At(float x, float y, float z, float yaw = 0)
	{
		return string.Format(CultureInfo.InvariantCulture, "place Player {0} {1} {2} {3}", x, y, z, yaw);
	}

	// Opens the mission's scene, skips its intro shot with a click, and takes off (the first climb starts the run).
	void Launch(string scene)
	{
		Host.Start(scene);
		Run("frames 150", "mouse 400 240 down", "frames 1", "mouse 400 240 up", "axis Altitude 1", "frames 20", "axis Altitude 0");
		Assert.Equal(Config.stepInGame, Config.Step);
	}

	// Puts the helicopter 3 m over (x, y, z) and comes down until it rests there (put back over it when a gust blows it away).
	void Land(float x, float y, float z, float yaw = 0)
	{
		Run(At(x, y + 3, z, yaw), "axis Altitude -1", "frames 1");
		for (int f = 0; f < 900 && !Copter.IsOnGround; f++)
			Run(Vector3.Distance(Heli.position, new Vector3(x, y + 1, z)) > 4 ? At(x, y + 3, z, yaw) : "frames 1");
		Run("axis Altitude 0", "frames 2");
		Assert.True(Copter.IsOnGround);
	}

	// 38
	[Fact]
	public void FlightClimbsTurnsStrafesFliesForwardAndLands()
	{
		Host.Start("Heli");
		Run("frames 10", "click CloseMissions", At(0, 1, 0), "frames 2");
		Transform rotor = Find("MainRotor").transform;
		Run("axis Altitude 1", "frames 60", "axis Altitude 0", "frames 30");
		Assert.InRange(Heli.position.y, 5f, 12f);
		Assert.Equal(400f, rotor.GetComponent<HeliRotateY>().getSpeed(), 0);	// no climbing now: back to idle
		Run("axis Vertical 1", "frames 60");
		Assert.Equal(600f, rotor.GetComponent<HeliRotateY>().getSpeed(), 0);
		Run("axis Vertical 0", "frames 120");
		Assert.True(Heli.position.z > 10 && Mathf.Abs(Heli.position.x) < 0.1f);
		Run("axis Strafe 1", "frames 60", "axis Strafe 0", "frames 120");
		Assert.True(Heli.position.x > 3);
		Run("axis Horizontal 1", "frames 60", "axis Horizontal 0", "frames 60");
		Assert.InRange(Heli.eulerAngles.y, 40f, 80f);
		Run("axis Altitude -1", "frames 120");
		Assert.True(Copter.IsOnGround);
		Assert.Equal(1f, Heli.position.y, 2);
		NoErrors();
	}

	// 39
	[Fact]
	public void RescueTheManClimbsTheLadderAndLandingOnThePadWins()
	{
		Launch("Mission34");
		RescueHeli rescue = Object.FindObjectOfType<RescueHeli>();
		Run(At(0, 10, 60), "frames 3", At(0, 11, 90), "frames 3");
		Assert.Equal(1, Config.currentScore);	// the star on the way
		Assert.Equal(2, rescue.Step);	// slowed down near the man
		Run(At(-9, 10, 118, 90), "axis Vertical 1");	// flown in from the side at about 7 m/s
		for (int f = 0; f < 60 && rescue.Step != 5; f++)
			Run("frames 1");
		Run("axis Vertical 0");
		Assert.Equal(5, rescue.Step);	// held over the man (it drifts on a little), the ladder goes down
		for (int f = 0; f < 3000 && rescue.Step == 5; f++)
			Run("frames 1");
		Assert.Equal(10, Object.FindObjectOfType<ManBrain>().stepAnim);	// aboard
		Assert.True(Find("EndMission").GetComponent<Clignote>().isWarning);
		Run(At(0, 10, 90), "frames 3");
		Assert.Equal(2, Config.currentScore);	// the second star, shown once the man is aboard
		Land(0, 0, -20);
		Won(3);
		Assert.Equal(510, PlayerPrefs.GetInt("coins"));	// 500 and the 3-star bonus of star3 %
	}

	[Fact]
	public void RescueLandingBeforeTheManIsAboardDoesNothingAndHittingHimLoses()
	{
		Launch("Mission34");
		Land(0, 0, -20);
		Run("frames 60");
		Assert.Equal(Config.stepInGame, Config.Step);
		Run(At(0, 1.5f, 120), "frames 3");
		Lost("You have hurt the man");
	}

	// 40
	[Fact]
	public void StormGustsPushAndLandingByTheCylindersThenOnThePadWins()
	{
		Launch("Mission38");
		Run(At(0, 20, 0), "frames 330");
		Assert.True(Vector3.Distance(Heli.position, new Vector3(0, 20, 0)) > 1 && Heli.eulerAngles.y > 20);	// no control touched: a gust
		Run(At(0, 10, 60), "frames 3", At(0, 10, 90), "frames 3");
		Assert.Equal(2, Config.currentScore);
		Assert.True(Find("Colis").activeSelf);
		Land(0, 30, 145);
		Assert.Equal(0f, Find("MainRotor").GetComponent<HeliRotateY>().getSpeed());	// the engine stopped by the cylinders
		Run("frames 200");
		Assert.False(Find("Colis").activeSelf);
		Assert.True(Find("EndMission").GetComponent<Clignote>().isWarning);
		Land(0, 0, -20);
		Won(3);
	}

	// 41
	[Theory]
	[InlineData("Mission36", "Truck", 180, 3)]	// backwards
	[InlineData("Mission36Boat", "Boat", 0, 2)]	// within star2 s
	public void LandingOnTheMovingTruckOrBoatWins(string scene, string vehicle, float yaw, int stars)
	{
		Launch(scene);
		Transform pad = Find(vehicle).transform.Find("PadPlace");
		Run(At(0, 20, 150), "frames 60");
		Assert.True(pad.position.z > 158.5f);	// on its way
		Assert.True(Object.FindObjectOfType<TruckMain>().SlowMode);
		Run("axis Altitude -1");
		for (int f = 0; f < 5 && !Copter.IsOnGround; f++)
			Run(At(pad.position.x, pad.position.y + 1.6f, pad.position.z, pad.eulerAngles.y + yaw), "frames 20");	// just over the pad
		Won(stars);
	}

	[Fact]
	public void TheTruckReachingItsEndFirstLoses()
	{
		Launch("Mission36");
		Run(At(0, 20, 140), "frames 5000");
		Assert.True(Find("Truck").GetComponent<AIMain>().isFinnish);
		Lost("You take too many time");
	}

	// 42
	[Fact]
	public void WrecksCarriedWithTheMagnetToTheYardThenLandingOnThePadWins()
	{
		Launch("Mission37");
		float maxSpeed = Copter.FORWARD_MAXSPEED;
		Transform wreck0 = Find("Wreck0").transform, magnet = Find("Magnet").transform;
		Run(At(0, 10, 60), "frames 3", At(0, 10, 90), "frames 3", At(0, 6.5f, 100), "frames 3");
		Assert.Equal(2, Config.currentScore);
		Assert.Equal(magnet, wreck0.parent);	// picked up
		Run("button Fire1", "frames 2");
		Assert.NotEqual(magnet, wreck0.parent);	// the second button drops it
		Run(At(0, 12, 100), "frames 3", At(0, 6.5f, 100), "frames 3", At(50, 8, 0), "frames 3");
		Assert.True(wreck0.GetComponent<CanMagnet>().isInTrash);
		Assert.False(Find("EndMission").GetComponent<Clignote>().isWarning);
		Run(At(10, 6.5f, 100), "frames 3", At(50, 8, 0), "frames 3");
		Assert.Equal(2f, Config.currentScore2);
		Assert.True(Find("EndMission").GetComponent<Clignote>().isWarning);
		Land(0, 0, -20);
		Assert.Equal(maxSpeed, Copter.FORWARD_MAXSPEED);	// out of the yard's slow zone
		Won(3);
	}
}
