/*
 * Drives the Menu scene through scripted clicks and frame waits. It checks coins, the daily
 * reward, the prize wheel, the lottery, the panels and the menu car against PlayerPrefs and the
 * shared Config values. Tests seed PlayerPrefs before Host.Start so the menu reads them on load.
 * Several tests reload the scene to show that a result was saved rather than only held in memory.
 * One test switches CultureInfo.CurrentCulture mid-test and restores it in finally, to check that
 * a stored claim date survives a change of culture.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

// The Menu scene's jobs (JOBS.md 1-7), run through the host's Menu layout.
public class MenuTests : SceneTest {

	/// <summary>
	/// The day before, formatted with the current culture, used to seed the "lastDay" and
	/// "lastDraw" keys.
	/// </summary>
	static string Yesterday()
	{
		return DateTime.Now.AddDays(-1).ToString();
	}

	[Fact]
	public void StartLoadsSavedProgressAndShowsCoins()
	{
		PlayerPrefs.SetInt("coins", 1234);
		PlayerPrefs.SetInt("car", 2);
		PlayerPrefs.SetInt("tire", 3);
		Host.Start("Menu");
		// Run returns the host's log, where UI text appears as "text" lines; the 600 frames let
		// the menu finish loading.
		Assert.Contains("text Coins: 1234", Run("frames 600", "show"));
		Assert.Equal(2, Config.CAR);
		Assert.Equal(3, Config.TIRE);
		Assert.Equal(24, Config.AllMissions.Count);
		NoErrors();
	}

	[Fact]
	public void DailyClaimAddsTheDaysCoinsOnceEvenWhenTheDeviceLanguageChanges()
	{
		CultureInfo culture = CultureInfo.CurrentCulture;
		CultureInfo.CurrentCulture = new CultureInfo("en-US");
		try {
			Host.Start("Menu");
			// The first day of the week pays 100 coins and marks Got1.
			Run("click DailyRewardBtn", "frames 1", "click Sign");
			Assert.Equal(100, PlayerPrefs.GetInt("coins"));
			Assert.True(Find("DailyReward/Got1").activeSelf);
			CultureInfo.CurrentCulture = new CultureInfo("de-DE");
			// After the culture switch the same day's claim is still recognised. Sign can't be
			// pressed before or after reloading the Menu, and the coins stay at 100.
			Assert.Contains("can't press Sign", Run("click Sign", "load Menu", "click DailyRewardBtn", "frames 1", "click Sign"));
			Assert.Equal(100, Config.COINS);
			Assert.True(Find("DailyReward/Got1").activeSelf);
			NoErrors();
		} finally {
			CultureInfo.CurrentCulture = culture;
		}
	}

	[Theory]
	[InlineData(3, 800, 4)]
	[InlineData(7, 100, 1)]
	public void DailyClaimAfterYesterdayGivesTheNextDayAndRestartsAfterDay7(int signed, int coins, int signNum)
	{
		// With yesterday as the last claim and 3 days signed, today is day 4, worth 800. With 7
		// days signed the week restarts at day 1, worth 100.
		PlayerPrefs.SetString("lastDay", Yesterday());
		PlayerPrefs.SetInt("SignNum", signed);
		Host.Start("Menu");
		Run("click DailyRewardBtn", "frames 1", "click Sign");
		Assert.Equal(coins, PlayerPrefs.GetInt("coins"));
		Assert.Equal(signNum, PlayerPrefs.GetInt("SignNum"));
		Assert.Equal(signNum, Enumerable.Range(1, 7).Count(i => Find("DailyReward/Got" + i).activeSelf));	// a new week's marks start empty
	}

	[Fact]
	public void WheelFirstSpinIsFreeThenAfterVideo()
	{
		Host.Start("Menu");
		// The 1200 frames let the wheel stop. The first spin shows no video and pays one of 50,
		// 100, 200 or 300.
		string first = Run("click WheelBtn", "frames 1", "click Draw", "frames 1200", "show");
		Assert.DoesNotContain("ShowVideo", first);
		Assert.Contains(PlayerPrefs.GetInt("coins"), new[] { 50, 100, 200, 300 });
		int before = Config.COINS;
		Assert.Contains("MFADManager: ShowVideo", Run("click Draw", "frames 1200", "show"));
		Assert.True(Config.COINS > before);
		Assert.Equal(Config.COINS, PlayerPrefs.GetInt("coins"));
	}

	[Fact]
	public void WheelSpinAndDailyClaimDoNotBlockEachOther()
	{
		PlayerPrefs.SetInt("L", 1);
		PlayerPrefs.SetString("lastDraw", Yesterday());
		Host.Start("Menu");
		// A spin and a daily claim on the same day: neither blocks the other.
		Run("click WheelBtn", "frames 1", "click Draw", "frames 1200", "load Menu", "click DailyRewardBtn", "frames 1", "click Sign");
		Assert.True(Find("DailyReward/Got1").activeSelf);
		// next day for the wheel: today's daily claim leaves its free spin
		PlayerPrefs.SetString("lastDraw", Yesterday());
		Assert.DoesNotContain("ShowVideo", Run("load Menu", "click WheelBtn", "frames 1", "click Draw", "show"));
	}

	[Fact]
	public void LotteryDrawAddsAPrize()
	{
		Host.Start("Menu");
		Run("click WheelBtn", "frames 1", "click Raward");
		Assert.Contains(PlayerPrefs.GetInt("coins"), new[] { 100, 200, 300, 500, 1000 });
		Assert.True(Find("Lottery/Result").activeSelf);
	}

	[Fact]
	public void LotteryCanDrawEveryPrize()
	{
		Host.Start("Menu");
		Run("click WheelBtn", "frames 1");
		HashSet<int> won = new HashSet<int>();
		// 200 draws are enough to expect each of the five prizes; each draw's prize is the change
		// in Config coins.
		for (int i = 0; i < 200; i++) {
			int before = Config.COINS;
			Run("click Raward");
			won.Add(Config.COINS - before);
		}
		Assert.Equal(new HashSet<int> { 100, 200, 300, 500, 1000 }, won);
	}

	[Fact]
	public void PanelsOpenCloseBlinkAndCredits()
	{
		Host.Start("Menu");
		// Play opens the difficulty panel and logs an ad call.
		Assert.Contains("MFADManager: ShowOPPO", Run("click Play", "frames 1", "show"));
		Assert.True(Find("Difficulty").activeSelf);
		Run("click Difficulty/Back", "click CreditsBtn", "frames 30");
		Assert.False(Find("Difficulty").activeSelf);
		Assert.Contains("gui Label \"Car RC\" [CreditTitre]", Run("show"));
		// After 30 frames the back-to-menu text has faded below 0.9 alpha.
		Assert.True(Find("BackToMenu").GetComponent<Text>().color.a < 0.9f);
		Run("click Credits/Close");
		Assert.False(Find("Credits").activeSelf);
		GameObject menu = Find("Menu46");
		Run("click CreditsBtn", "frames 1", "click BackToMenu", "frames 1");
		// BackToMenu reloads the Menu scene. The old Menu46 object is destroyed, and Unity's
		// object-to-bool test reports a destroyed object as false.
		Assert.False(menu);
		Assert.Equal("Menu", SceneManager.GetActiveScene().name);
		// The default of 1 passes only if the scene wrote 0 to "D".
		Assert.Equal(0, PlayerPrefs.GetInt("D", 1));
	}

	[Fact]
	public void MenuCarShowsChosenCarTirePaintAndSmoke()
	{
		PlayerPrefs.SetInt("car", 3);
		PlayerPrefs.SetInt("tire", 2);
		// With red and green set to zero, the smoke is checked as blue only.
		PlayerPrefs.SetFloat("smokeR", 0f);
		PlayerPrefs.SetFloat("smokeG", 0f);
		// A 4x4 red texture saved as car3.jpg is the car's stored paint. JPEG is lossy, so the
		// check asks for red above 0.9 rather than an exact value.
		Texture2D paint = new Texture2D(4, 4);
		for (int i = 0; i < 16; i++)
			paint.SetPixel(i % 4, i / 4, Color.red);
		File.WriteAllBytes(Path.Combine(Dir, "car3.jpg"), paint.EncodeToJPG());
		Host.Start("Menu");
		Quaternion start = Find("Model3D/CarMenu").transform.rotation;
		Run("frames 30");
		CarInfo car = Find("CarMenu/Player").GetComponent<CarInfo>();
		Assert.Equal("car3", car.ID);
		foreach (Transform w in car.wheels)
			Assert.Equal("Tire2(Clone)", w.GetChild(0).name);
		Assert.True(((Texture2D)car.BodyRenderer.materials[car.matIndex].mainTexture).GetPixel(1, 1).r > 0.9f);
		ParticleSystem smoke = Find("CarMenu/Smoke0").GetComponent<ParticleSystem>();
		Assert.True(smoke.emission.enabled);
		Color c = smoke.main.startColor.color;
		Assert.True(c.r == 0f && c.g == 0f && c.b > 0.6f);
		// The menu car turns during the 30 frames.
		Assert.NotEqual(start, Find("Model3D/CarMenu").transform.rotation);
		NoErrors();
	}

	[Fact]
	public void HandlersOpenGarageAndGameWithTheLoadedProgress()
	{
		PlayerPrefs.SetInt("coins", 500);
		PlayerPrefs.SetInt("car", 2);
		Host.Start("Menu");
		// The log must show no error on the way to Garage and then Game, and Game keeps the loaded
		// coins and car.
		Assert.DoesNotContain("error", Run("click Garage", "frames 60"));
		Assert.Equal("Garage", SceneManager.GetActiveScene().name);
		Assert.DoesNotContain("error", Run("load Menu", "click Play", "click Go", "frames 60"));
		Assert.Equal("Game", SceneManager.GetActiveScene().name);
		Assert.Equal(500, Config.COINS);
		Assert.Equal(2, Config.CAR);
		NoErrors();
	}
}
