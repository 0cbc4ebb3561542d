/*
 * Drives the Garage scene through scripted input and checks its UI, its saved preferences and the
 * shared Config values. Each test seeds coins through StartGarage, then passes Run commands such
 * as clicks, frame waits, mouse presses and scene loads. It reads objects back by name with Find
 * and the small Car and Text helpers. PlayerPrefs carries state between scene loads, so several
 * tests check both the value on screen and the stored key. One test clears a Config value before
 * loading Game to show that Game reads it back from storage.
 */
using System;
using System.Globalization;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The Garage scene's jobs (JOBS.md 8-13), run through the host's Garage layout.
public class GarageTests : SceneTest {

	void StartGarage(int coins = 0)
	{
		// Coins are written before the scene starts so the Garage reads them on load; the 10
		// frames let it build its cars and UI.
		PlayerPrefs.SetInt("coins", coins);
		Host.Start("Garage");
		Run("frames 10");
	}

	static CarInfo Car(int n)
	{
		// Garage cars are spawned copies, so their names carry Unity's "(Clone)" suffix: Car(1)
		// finds "Car1(Clone)".
		return Find("Car" + n + "(Clone)").GetComponent<CarInfo>();
	}

	static string Text(string name)
	{
		return Find(name).GetComponent<Text>().text;
	}

	[Fact]
	public void BrowseShowsTheCarItsBarsItsPriceAndTheCoins()
	{
		StartGarage(1500);
		Run("click NextBT", "frames 30");
		Assert.True(Find("Car2(Clone)").activeSelf);
		// Only the car being browsed stays active.
		Assert.False(Find("Car1(Clone)").activeSelf);
		Assert.Equal("45%", Text("AccValue"));
		Assert.Equal("50%", Text("SpeedValue"));
		// Prices and coin counts put a space between thousands: 8000 shows as "8 000" and 1500 as
		// "1 500".
		Assert.Equal("8 000", Text("Price"));
		Assert.True(Find("Lock").activeSelf);
		Assert.Equal("1 500", Text("Coins"));
		Run("click PreviousBT", "frames 30");
		Assert.Equal("55%", Text("HandValue"));
		Assert.False(Find("Lock").activeSelf);
		NoErrors();
	}

	[Fact]
	public void UnlockWithCoinsTakesThePriceAndSavesTheCar()
	{
		// 9000 coins against the 8000 price seen while browsing leaves 1000. The bought car is
		// both selected ("car" 2) and flagged as owned ("iap-car2").
		StartGarage(9000);
		Run("click NextBT", "frames 30", "click UnlockCarBT", "frames 1");
		Assert.Equal(1000, PlayerPrefs.GetInt("coins"));
		Assert.Equal(2, PlayerPrefs.GetInt("car"));
		Assert.Equal(1, PlayerPrefs.GetInt("iap-car2"));
		Assert.False(Find("Lock").activeSelf);
		Assert.Equal("车辆已解锁!", Text("ToastText"));
		NoErrors();
	}

	[Fact]
	public void UnlockWithoutEnoughCoinsKeepsThemAndAVideoUnlocks()
	{
		// 7999 is one coin short of 8000, so neither the coins nor the selected car change until
		// the video path unlocks the car for free.
		StartGarage(7999);
		Run("click NextBT", "frames 30", "click UnlockCarBT", "frames 1");
		Assert.True(Find("NotEnough").activeSelf);
		Assert.Equal("你没有足够的金币!", Text("ToastText"));
		Assert.Equal(7999, Config.COINS);
		Assert.Equal(1, Config.CAR);
		Run("click CloseBT", "click VideoUnlockBT", "frames 1");
		Assert.Equal(2, PlayerPrefs.GetInt("car"));
		Assert.Equal(1, PlayerPrefs.GetInt("iap-car2"));
		Assert.Equal(7999, Config.COINS);
	}

	[Theory]
	[InlineData(4, true, "")]
	[InlineData(1, false, "47h 59m 59s")]
	public void WaitingDaysCarUnlocksOnceOldEnoughElseCountsDown(int daysAgo, bool unlocked, string shown)
	{
		// Seconds since 2010-01-01 UTC, the scale "secfirstlaunch" is written in here. With
		// daysAgo 1 and the half second taken off, 24 h 0.5 s have passed, so a 72 h wait shows
		// 47h 59m 59s left; with daysAgo 4 the wait is over.
		double now = (DateTime.UtcNow - new DateTime(2010, 1, 1)).TotalSeconds;
		PlayerPrefs.SetString("secfirstlaunch", (now - daysAgo * 86400 - 0.5) + "");
		StartGarage();
		// Three Next clicks reach the fourth car, which becomes the selected car only when it is
		// unlocked; otherwise the selection stays on car 1.
		Run("click NextBT", "frames 30", "click NextBT", "frames 30", "click NextBT", "frames 30");
		Assert.Equal(unlocked ? 4 : 1, Config.CAR);
		Assert.Equal(!unlocked, Find("LockTime").activeSelf);
		if (!unlocked) {
			Assert.Equal(shown, Text("TimeLeft"));
			Run("frames 130");
			Assert.Equal("47h 59m 57s", Text("TimeLeft"));
			// While the timer runs, the tire view button stays disabled.
			Assert.False(Find("ViewTireBT").GetComponent<Button>().interactable);
		}
	}

	[Fact]
	public void WaitingDaysCountFromTheFirstLaunchEvenWhenTheDeviceLanguageChanges()
	{
		CultureInfo culture = CultureInfo.CurrentCulture;
		// The first launch time is stored under a German culture and read back under an English
		// one; "71h 59m" shows that the 72 h wait is counted from that launch.
		CultureInfo.CurrentCulture = new CultureInfo("de-DE");
		try {
			StartGarage();
			CultureInfo.CurrentCulture = new CultureInfo("en-US");
			Run("load Garage", "frames 10", "click NextBT", "frames 30", "click NextBT", "frames 30", "click NextBT", "frames 30");
			Assert.StartsWith("71h 59m", Text("TimeLeft"));
		} finally {
			CultureInfo.CurrentCulture = culture;
		}
	}

	[Fact]
	public void TirePreviewBuyAndEquip()
	{
		StartGarage(2500);
		// Clicking a tire previews it on the wheels without buying it, so the saved tire stays 0
		// and the unlock button appears.
		Run("click ViewTireBT", "frames 60", "click Tire2", "frames 1");
		Assert.Equal("Tire2(Clone)", Car(1).wheels[3].GetChild(0).name);
		Assert.Equal(0, Config.TIRE);
		Assert.True(Find("UnlockBT").activeSelf);
		Run("click UnlockBT", "frames 1");
		// 2500 coins with 500 left means this tire costs 2000. Buying it also equips it and hides
		// its price tag.
		Assert.Equal(500, PlayerPrefs.GetInt("coins"));
		Assert.Equal(1, PlayerPrefs.GetInt("iap-tire2"));
		Assert.Equal(2, PlayerPrefs.GetInt("tire"));
		Assert.False(Find("Tire2/Price").activeSelf);
		// Tire 0 needs no unlock: a click equips and saves it at once.
		Run("click Tire0", "frames 1");
		Assert.Equal(0, PlayerPrefs.GetInt("tire"));
		Assert.Equal("Tire0(Clone)", Car(1).wheels[0].GetChild(0).name);
		NoErrors();
	}

	[Fact]
	public void TireWithoutEnoughCoinsToastsAndKeepsThem()
	{
		// 999 coins do not cover tire 1, so the toast and the not-enough panel appear and nothing
		// is stored.
		StartGarage(999);
		Run("click ViewTireBT", "frames 60", "click Tire1", "click UnlockBT", "frames 1");
		Assert.Equal("您没有足够的金币", Text("ToastText"));
		Assert.True(Find("NotEnough").activeSelf);
		Assert.Equal(999, Config.COINS);
		Assert.Equal(0, PlayerPrefs.GetInt("iap-tire1"));
	}

	[Fact]
	public void SmokeColourShowsOnTheCarAndTheGameCarUsesIt()
	{
		StartGarage();
		Run("click ViewSmokeBT", "frames 60", "click SmokeColor2", "frames 1");
		// SmokeColor2 sets the shared colour to pure red. The preview particles emit 0.2 m behind
		// wheel 2 with a red channel of at least 0.65 and no green or blue.
		Assert.Equal(Color.red, Config.COLORSMOKE);
		ParticleSystem smoke = Find("SmokeFX0").GetComponent<ParticleSystem>();
		Assert.True(smoke.emission.enabled);
		Color c = smoke.main.startColor.color;
		Assert.True(c.r >= 0.65f - 1e-4f && c.g == 0 && c.b == 0);
		Assert.Equal(Car(1).wheels[2].position + Vector3.back * 0.2f, smoke.transform.position);
		Run("click BackBT", "frames 2", "click BackBT", "frames 2");
		// Clearing the Config value before loading Game shows that Game takes the colour from
		// saved storage, not from memory.
		Config.COLORSMOKE = Color.clear;
		Run("load Menu", "load Game", "frames 2");
		Assert.Equal(Color.red, Config.COLORSMOKE);
		Assert.Equal(Color.red, Find("Player/WheelSmoke0").GetComponent<ParticleSystem>().main.startColor.color);
	}

	[Fact]
	public void PaintBrushesDecalsUndoColourAndSaveThenTheGameLoadsIt()
	{
		StartGarage();
		// The release at 660,140 and the picker's press choose mid grey (128/255). Holding the
		// press over the car for three frames lays down three brushes.
		Run("click ViewPaintBT", "frames 60", "mouse 660 140 up", "call ColorPicker ColorPicker.OnClickDown",
			"mouse 400 240 down", "frames 3", "mouse 400 240 up", "frames 1");
		Transform brushes = Find("BrushContainer").transform;
		Assert.Equal(3, brushes.childCount);
		Assert.Equal(new Color(128 / 255f, 128 / 255f, 128 / 255f, 1f), brushes.GetChild(0).GetComponent<SpriteRenderer>().color);
		// A press at the screen corner misses the car and adds no brush.
		Run("mouse 5 5 down", "frames 1", "mouse 5 5 up", "frames 1");
		Assert.Equal(3, brushes.childCount);
		Run("click Decal1", "mouse 420 250 down", "frames 1", "mouse 420 250 up", "frames 1");
		Assert.Equal(4, brushes.childCount);
		Assert.Equal("DecalEntity(Clone)", brushes.GetChild(3).name);
		// Undo removes only the decal, the last item added.
		Run("click UndoBT", "frames 1");
		Assert.Equal(3, brushes.childCount);
		// Saving bakes the brushes into the texture, empties the container and writes car1.jpg.
		Run("click SaveBT", "frames 1");
		Assert.Equal(0, brushes.childCount);
		Assert.True(File.Exists(Path.Combine(Dir, "car1.jpg")));
		Material canvasBase = Find("TexturePainter").GetComponent<TexturePainter>().baseMaterial;
		Texture saved = canvasBase.mainTexture;
		Run("mouse 400 240 down", "frames 3", "mouse 400 240 up", "frames 1", "click SaveBT", "frames 1");
		Assert.True(saved == null && canvasBase.mainTexture != null);	// the second save frees the first one's texture
		Run("click BackBT", "frames 2");
		// The painted body texture is 512 pixels wide on the garage car, and again on the player
		// car in Game.
		Assert.Equal(512, Car(1).BodyRenderer.materials[1].mainTexture.width);
		Run("click BackBT", "frames 2", "load Game", "frames 2");
		CarInfoInGame inGame = Find("Player").GetComponent<CarInfoInGame>();
		Assert.Equal(512, inGame.BodyRenderer.materials[inGame.matIndex].mainTexture.width);
		NoErrors();
	}

	[Fact]
	public void VideoCoinsStoreLinkAndBack()
	{
		StartGarage(100);
		// A coins video adds 2000: 100 becomes 2100, shown as "2 100".
		Run("click ViewBuyBT", "frames 60", "click VideoCoinsBT");
		Assert.Equal(2100, PlayerPrefs.GetInt("coins"));
		Assert.Equal("2 100", Text("Coins"));
		Run("click BackBT", "frames 60");
		Assert.True(Find("CanvasCAR").activeSelf);
		// Run returns the host's log, where the update button's store link appears as an OpenURL
		// line.
		Assert.Contains("OpenURL market://details?id=", Run("click UpdateGameBT", "show"));
		Run("click BackBT", "frames 1");
		// Going back from the garage returns to the menu, whose Menu46 root can be found again.
		Assert.NotNull(Find("Menu46"));
		NoErrors();
	}
}
