/*
 * Runs a seven-day sign-in reward panel stored in PlayerPrefs. Start loads the streak count and
 * last claim date, decides whether today's claim is open and marks the days already claimed.
 * OnSignClick advances the streak, saves the date and count, pays coins by day and shows that
 * day's reward element through Getreward.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System;

public class DailyReward : MonoBehaviour {

	public GameObject dailyBtn;

	public GameObject CloseBtn;



	public const string SignNumPrefs = "SignNum";
	
	public const string SignDataPrefs = "lastDay";
	
	private int signNum = 0;
	
	private DateTime today;
	
	private DateTime lastDay = DateTime.MinValue;

    private TimeSpan Interval;

	public Text Cosin;

	private bool isShowTime = false;


	private bool IsReturn = false;



	public List<GameObject> Gets;



	public Menu46 menu46;

	int rewardDay;

	void Start () 
	{
		Cosin.text = PlayerPrefs.GetInt ("coins").ToString ();

		today = DateTime.Now;
		
		signNum = PlayerPrefs.GetInt(SignNumPrefs, 0);
		
		// A missing date falls back to DateTime.MinValue written as text before Utils.ParseDay
		// reads it.
		lastDay = Utils.ParseDay(PlayerPrefs.GetString(SignDataPrefs, DateTime.MinValue.ToString()));

		if (IsOneDay ())
		{
			Debug.Log("可以领取！");
			
			// After a full seven-day run the stored count is deleted, so this claim starts the
			// streak again at day 1.
			if (signNum >= 7)
			{
				PlayerPrefs.DeleteKey(SignNumPrefs);
				signNum = 0;
			}

            // Child 8 of the object named Panel is shown only while today's claim is open.
            GameObject.Find("Panel").transform.GetChild(8).gameObject.SetActive(true);
		}
		else
		{
            isShowTime = true;
            GameObject.Find("Panel").transform.GetChild(8).gameObject.SetActive(false);
        }

		IsGets ();
	}


	void Update () {

		if (isShowTime)
		{
			// Time left until midnight after the last claim, refreshed each frame while isShowTime
			// is set.
			Interval = lastDay.AddDays(1).Date - DateTime.Now;
		}
		if(IsReturn)
		{
			
			// Slides the panel toward x = 1100 by at most 20 units per frame.
			transform.position = Vector3.MoveTowards(transform.position, new Vector3 (1100, transform.position.y, 0), 20);
			Invoke ("Stop", 0.5f);
		}
	}

    void OnEnable()
    {
        // The close button appears 2 seconds after the panel is enabled.
        Invoke("CloseBtnActive", 2);
    }

    void CloseBtnActive()
    {
        CloseBtn.SetActive(true);
    }

	public void Close()
	{
       gameObject.SetActive(false);
       menu46.model3D.SetActive(true);
   }


	public void IsGets()
	{
		// Shows one marker per claimed day, so Gets needs at least signNum entries.
		for (int i = 0; i < signNum; i++) {
		
			Gets[i].SetActive(true);
		
		}

	}
	
	private bool IsOneDay()
	{
		// The same calendar date means already claimed; an earlier last date opens a claim, and a
		// later one, as when the clock is behind, keeps it closed.
		if (lastDay.Year == today.Year && lastDay.Month == today.Month && lastDay.Day == today.Day)
		{
			return false;
		}
		
		//上次签到早于今天，可以继续领取
		if (DateTime.Compare(lastDay, today) < 0)
		{
			return true;
		}
		
		return false;
	}
	
	public void OnSignClick()
	{
		isShowTime = true;
		
		signNum++;
		
		lastDay = today;

        // The round-trip "o" format stores the date with full precision for the next Start.
        PlayerPrefs.SetString(SignDataPrefs, today.ToString("o"));
        PlayerPrefs.SetInt(SignNumPrefs, signNum);

        GameObject.Find("Panel").transform.GetChild(8).gameObject.SetActive(false);

        IsGets ();

		// Day rewards rise 100, 200, 500, 800, 1000, 2000 and 3000 coins; each case saves
		// PlayerPrefs and refreshes the coin text from the stored value. For a count outside 1 to
		// 7 nothing is paid and rewardDay keeps its earlier value.
		switch (signNum) {
		
		case 1:
			Config.COINS += 100;
			
			PlayerPrefs.SetInt("coins", Config.COINS);
			
			PlayerPrefs.Save();
			
			Cosin.text = PlayerPrefs.GetInt ("coins").ToString ();
			
			rewardDay = 1;
			
			break;
		
		case 2:
			
			Config.COINS += 200;
			
			PlayerPrefs.SetInt("coins", Config.COINS);
			
			PlayerPrefs.Save();
			
			Cosin.text = PlayerPrefs.GetInt ("coins").ToString ();
			
			rewardDay = 2;
			
			break;
		
		case 3:
			
			Config.COINS += 500;
			
			PlayerPrefs.SetInt("coins", Config.COINS);
			
			PlayerPrefs.Save();
			
			Cosin.text = PlayerPrefs.GetInt ("coins").ToString ();
			
			rewardDay = 3;
			
			break;
		
		case 4:
			
			Config.COINS += 800;
			
			PlayerPrefs.SetInt("coins", Config.COINS);
			
			PlayerPrefs.Save();
			
			Cosin.text = PlayerPrefs.GetInt ("coins").ToString ();
			
			rewardDay = 4;
			
			break;
		
		case 5:
			
			Config.COINS += 1000;
			
			PlayerPrefs.SetInt("coins", Config.COINS);
			
			PlayerPrefs.Save();
			
			Cosin.text = PlayerPrefs.GetInt ("coins").ToString ();
			rewardDay = 5;
			
			break;
		
		case 6:
			
			Config.COINS += 2000;
			
			PlayerPrefs.SetInt("coins", Config.COINS);
			
			PlayerPrefs.Save();
			
			Cosin.text = PlayerPrefs.GetInt ("coins").ToString ();
			
			rewardDay = 6;
			
			break;
		
		case 7:
			
			Config.COINS += 3000;
			
			PlayerPrefs.SetInt("coins", Config.COINS);
			
			PlayerPrefs.Save();
			
			Cosin.text = PlayerPrefs.GetInt ("coins").ToString ();
			
			rewardDay = 7;
			
			break;
		
		}
		
		IsOneDay ();

		Getreward ();
	}

	/// <summary>
	/// Shows the child of the object named DailyReward whose index equals the reward day, 1 to 7;
	/// any other value shows nothing.
	/// </summary>
	public void Getreward()
	{
		switch (rewardDay) {
			
		case 1:
			
			GameObject.Find("DailyReward").transform.GetChild(1).gameObject.SetActive(true);
			
			break;
			
		case 2:
			
			GameObject.Find("DailyReward").transform.GetChild(2).gameObject.SetActive(true);
			
			break;
			
		case 3:
			
			GameObject.Find("DailyReward").transform.GetChild(3).gameObject.SetActive(true);
			
			break;
			
		case 4:
			
			GameObject.Find("DailyReward").transform.GetChild(4).gameObject.SetActive(true);
			
			break;
			
		case 5:
			
			GameObject.Find("DailyReward").transform.GetChild(5).gameObject.SetActive(true);
			
			break;
			
		case 6:
			
			GameObject.Find("DailyReward").transform.GetChild(6).gameObject.SetActive(true);
			
			break;
			
		case 7:
			
			GameObject.Find("DailyReward").transform.GetChild(7).gameObject.SetActive(true);
			
			break;
			
		}
		
	}

}
