/*
 * Runs the mission win screen. showWin(true) plays the win sound, and one second later
 * ShowWinDialog records the best star count, adds the coin reward, unlocks at most one coin
 * achievement, saves to PlayerPrefs and fills in the texts. Timed Invokes then start the star
 * animation at 0.5 s and the coin count-up at 1.5 s, and Update drives both frame by frame.
 * showWin(false) closes the dialog, first opening the achievement dialog if one was earned. The
 * component stays disabled until showWin(true), so Update runs only while the screen is shown.
 */
using UnityEngine;
using UnityEngine.UI;

public class WinGui : MonoBehaviour {
	public Image Star1;
	public Image Star2;
	public Image Star3;
	public Sprite StarOn;
	public Sprite StarOff;

	public AudioSource audioWin;
	public AudioSource audioStar;
	public AudioSource audioCoins;

	public Text myScore;
	public Text goalScore2;
	public Text goalScore1;
	public Text goalScore3;
	public Text coinScore1;
	public Text coinScore2;
	public Text coinScore3;
	public Text totalCoins;
	public Color colorGray;
	
	/// <summary>
	/// Each is 1 while the star grow-in or the coin count-up runs; Update sets it back to 0 when
	/// that animation ends.
	/// </summary>
	int StepDraw;
	int StepDrawCoins;

	float scaleStar;

	/// <summary>
	/// lastCoins holds the total before the reward, and lastCoinsCount holds the 0 to 1 progress
	/// toward Config.COINS.
	/// </summary>
	float lastCoins;
	float lastCoinsCount;

	public GameObject AddCoinsObj;

	/// <summary>
	/// Set by ShowWinDialog when an achievement is unlocked; read when the screen closes.
	/// </summary>
	bool HaveToShowAchievement;
	bool dontShowInt;

	void Start()
	{
		enabled = false;
	}
	
	public void showWin(bool yes)
	{
		MFADManager.ShowOPPO();
		enabled = yes;

		StepDraw = 0;
		StepDrawCoins = 0;

		if (yes)
		{
			audioWin.Play();
			Invoke("ShowWinDialog", 1f);
		}
		else
		{
			if (HaveToShowAchievement)
				GetComponentInParent<ManageDialog>().showAchievement();

			GetComponentInParent<ManageDialog>().showWin(false);

			if (!dontShowInt)
				ShowInt();
			else
				dontShowInt = false;
		}
	}

	void ShowWinDialog()
	{
		GetComponentInParent<ManageDialog>().showWin(true);

		// Only a higher star count than the one saved under the mission key overwrites it, so a
		// replay never lowers the record.
		int savedStars = PlayerPrefs.GetInt("mission_" + Config.currentMISSION.Id.ToString(), 0);
		if (Config.winNbStar > savedStars)
		{
			PlayerPrefs.SetInt("mission_" + Config.currentMISSION.Id.ToString(), Config.winNbStar);
		}

		// The displayed total starts from the coins held before the reward is added, so Update can
		// count up from there.
		lastCoinsCount = 0;
		lastCoins = Config.COINS;
		totalCoins.text = Utils.FormatSpaceNumber(Mathf.RoundToInt(lastCoins));

		if (Config.winNbStar == 3)
		{
            // The reward is coin plus the star3 or star2 percentage of it; e.g. coin 200 with
            // star3 50 gives 200 + 100 = 300. One or zero stars give just coin.
            Config.COINS += Mathf.RoundToInt(Config.currentMISSION.coin + Config.currentMISSION.coin * Config.currentMISSION.star3 / 100f);
		}
		else if (Config.winNbStar == 2)
		{
            Config.COINS += Mathf.RoundToInt(Config.currentMISSION.coin + Config.currentMISSION.coin * Config.currentMISSION.star2 / 100f);
		}
		else
		{
            Config.COINS += Mathf.RoundToInt(Config.currentMISSION.coin);
		}

		HaveToShowAchievement = false;
		int achiev1 = PlayerPrefs.GetInt("achiev1", 0);
		int achiev2 = PlayerPrefs.GetInt("achiev2", 0);
		int achiev3 = PlayerPrefs.GetInt("achiev3", 0);
		int achiev4 = PlayerPrefs.GetInt("achiev4", 0);
		int achiev5 = PlayerPrefs.GetInt("achiev5", 0);
		// The else-if chain unlocks at most one achievement per win: the lowest threshold not yet
		// earned. E.g. going from 1000 to 4200 coins with none earned unlocks only achiev1.
		if (Config.COINS >= 1500 && achiev1 == 0)
		{
			PlayerPrefs.SetInt("achiev1", 1);
			HaveToShowAchievement = true;
		}
		else if (Config.COINS >= 4000 && achiev2 == 0)
		{
			PlayerPrefs.SetInt("achiev2", 1);
			HaveToShowAchievement = true;
		}
		else if (Config.COINS >= 7000 && achiev3 == 0)
		{
			PlayerPrefs.SetInt("achiev3", 1);
			HaveToShowAchievement = true;
		}
		else if (Config.COINS >= 8500 && achiev4 == 0)
		{
			PlayerPrefs.SetInt("achiev4", 1);
			HaveToShowAchievement = true;
		}
		else if (Config.COINS >= 10000 && achiev5 == 0)
		{
			PlayerPrefs.SetInt("achiev5", 1);
			HaveToShowAchievement = true;
		}

		PlayerPrefs.SetInt("coins", Config.COINS);
		PlayerPrefs.Save();

		if (Config.winNbStar == 0)
		{
			Star1.sprite = StarOff;
			Star2.sprite = StarOff;
			Star3.sprite = StarOff;
		}
		else if (Config.winNbStar == 1)
		{
			Star1.sprite = StarOn;
			Star2.sprite = StarOff;
			Star3.sprite = StarOff;
		}
		else if (Config.winNbStar == 2)
		{
			Star1.sprite = StarOn;
			Star2.sprite = StarOn;
			Star3.sprite = StarOff;
		}
		else
		{
			Star1.sprite = StarOn;
			Star2.sprite = StarOn;
			Star3.sprite = StarOn;
		}


		myScore.text = Config.currentScore.ToString("F0") + " (<color=#00ff00ff>+" + Config.currentScore2.ToString("F0") + "%</color>)";
		

	    // Only the goal and coin lines that match the star count are white; 0 or 1 star highlights
	    // the first line.
	    if (Config.winNbStar == 3)
		{
			goalScore3.color = Color.white;
			goalScore2.color = colorGray;
			goalScore1.color = colorGray;
			coinScore3.color = Color.white;
			coinScore2.color = colorGray;
			coinScore1.color = colorGray;
		}
		else if (Config.winNbStar == 2)
		{
			goalScore2.color = Color.white;
			goalScore3.color = colorGray;
			goalScore1.color = colorGray;
			coinScore2.color = Color.white;
			coinScore3.color = colorGray;
			coinScore1.color = colorGray;
		}
		else
		{
			goalScore1.color = Color.white;
			goalScore3.color = colorGray;
			goalScore2.color = colorGray;
			coinScore1.color = Color.white;
			coinScore3.color = colorGray;
			coinScore2.color = colorGray;
		}

		// Goal thresholds scale star1 the same way the reward scales coin; e.g. star1 1000 with
		// star2 20 shows 1200.
		goalScore3.text = ": 漂移点数 > " + (Config.currentMISSION.star1 + Config.currentMISSION.star1 * Config.currentMISSION.star3 / 100f).ToString("F0");
		goalScore2.text = ": 漂移点数 > " + (Config.currentMISSION.star1 + Config.currentMISSION.star1 * Config.currentMISSION.star2 / 100f).ToString("F0");
		goalScore1.text = ": 漂移点数 > " + Config.currentMISSION.star1.ToString("F0");


		coinScore3.text = "+" + (Config.currentMISSION.coin + Config.currentMISSION.coin * Config.currentMISSION.star3 / 100f).ToString("F0");
		coinScore2.text = "+" + (Config.currentMISSION.coin + Config.currentMISSION.coin * Config.currentMISSION.star2 / 100f).ToString("F0");
		coinScore1.text = "+" + Config.currentMISSION.coin.ToString("F0");


		// Stars start at zero scale so ShowStars can grow them in.
		Star1.rectTransform.localScale = Vector3.zero;
		Star2.rectTransform.localScale = Vector3.zero;
		Star3.rectTransform.localScale = Vector3.zero;

		Invoke("ShowStars", 0.5f);
		Invoke("ShowAddCoins", 1.5f);
	}

	void ShowAddCoins()
	{
		audioCoins.Play();
		StepDrawCoins = 1;

		// Three AddCoinsObj instances are spawned, at 0, 0.3 and 0.7 s.
		Invoke("LaunchCoinAnim", 0f);
		Invoke("LaunchCoinAnim", 0.3f);
		Invoke("LaunchCoinAnim", 0.7f);
	}

	void LaunchCoinAnim()
	{
		GameObject.Instantiate(AddCoinsObj);
	}

	void ShowStars()
	{
		audioStar.Play();
		StepDraw = 1;
	}

	public void Update()
	{
		// The count-up takes about 1/0.55 ≈ 1.8 s; e.g. from 1000 to 1300, half progress shows
		// 1150. The last step snaps to Config.COINS exactly.
		if (StepDrawCoins == 1 && lastCoins < Config.COINS)
		{
			lastCoinsCount += Time.deltaTime * 0.55f;
			float shownCoins = Mathf.Lerp(lastCoins, Config.COINS, lastCoinsCount);
			if (lastCoinsCount >= 1)
			{
				shownCoins = Config.COINS;
				StepDrawCoins = 0;
			}

			totalCoins.text = Utils.FormatSpaceNumber(Mathf.RoundToInt(shownCoins));
		}

		if (StepDraw == 1)
		{
			// Over one second the stars grow from 0 to full size while spinning 360 degrees per
			// second. They then snap to unit scale with no rotation.
			scaleStar += Time.deltaTime * 1;
			if (scaleStar >= 1)
			{
				StepDraw = 0;
				scaleStar = 0;
                Star1.rectTransform.localScale = new Vector3(1, 1, 1);
                Star2.rectTransform.localScale = new Vector3(1, 1, 1);
                Star3.rectTransform.localScale = new Vector3(1, 1, 1);

				Star1.rectTransform.rotation = Quaternion.identity;
				Star2.rectTransform.rotation = Quaternion.identity;
				Star3.rectTransform.rotation = Quaternion.identity;
			}
			else
			{
                Star1.rectTransform.localScale = new Vector3(scaleStar, scaleStar, 1f);
                Star2.rectTransform.localScale = new Vector3(scaleStar, scaleStar, 1f);
                Star3.rectTransform.localScale = new Vector3(scaleStar, scaleStar, 1f);

				Star1.rectTransform.Rotate(new Vector3(0, 0, Time.deltaTime * 360));
				Star2.rectTransform.Rotate(new Vector3(0, 0, Time.deltaTime * 360));
				Star3.rectTransform.Rotate(new Vector3(0, 0, Time.deltaTime * 360));
			}
		}
	}

	void ShowInt()
	{
	}

	public void OnClickRetryMission()
	{
		// Marks the coming close as a retry, so showWin(false) skips ShowInt once and then clears
		// the flag.
		dontShowInt = true;
		Config.myMissionManager.onClickRetryMission();
	}
}
