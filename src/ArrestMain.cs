/*
 * Runs the arrest mission (type 44): the criminal's car, an AICarController under this object,
 * flees and the player has opt1 seconds to stop it, shown as "Timeleft" from Config.winScore.
 * Each frame the cars touch, SetCarDamage wears the criminal's gauge (Config.CarDamage, from 1)
 * down by 1/TimeToArrest per second; an empty gauge is the arrest and wins the mission, the more
 * time left the more stars (over star3 seconds gives 3, over star2 gives 2). Running out of time
 * fails it.
 */
using UnityEngine;

public class ArrestMain : MonoBehaviour {

	public float TimeToArrest = 5f;

	float mytime;
	bool isFinnished;
	Write myWrite;
	ManageMission manageMission;
	AICarController[] allCriminals;

	void Awake()
	{
		myWrite = (Write)GameObject.Find("Main Camera").GetComponent(typeof(Write));
		manageMission = GameObject.Find("Missions").GetComponent<ManageMission>();
		isFinnished = false;
	}

	void Start()
	{
		allCriminals = GetComponentsInChildren<AICarController>();
		mytime = Config.currentMISSION.opt1;
		Config.winScore = mytime.ToString("F1");
		Config.currentScore = 0;
		Config.CarDamage = 1f;
		Config.ShowCarDamage = true;
		myWrite.ecrireTopLeft("Chase the criminal\nand collide to arrest him", 0, true);
		myWrite.changeBeacon(allCriminals[0].transform);
	}

	void OnDisable()
	{
		Config.ShowCarDamage = false;
		Config.CarDamage = 1f;
	}

	public void SetCarDamage()
	{
		if (Config.Step != Config.stepInGame || isFinnished)
			return;

		Config.CarDamage -= Time.deltaTime / TimeToArrest;
		if (Config.CarDamage <= 0f)
		{
			Config.CarDamage = 0f;
			MissionOK();
		}
	}

	void Update()
	{
		if (Config.Step != Config.stepInGame || isFinnished)
			return;

		mytime -= Time.deltaTime;
		if (mytime < 0f)
		{
			mytime = 0f;
			missionFailed();
		}
		Config.winScore = mytime.ToString("F1");
	}

	void missionFailed()
	{
		isFinnished = true;
		myWrite.hasFailedExplication = true;
		myWrite.failedExplication = "Criminal got away!";
		manageMission.LostMission();
	}

	public void MissionOK()
	{
		isFinnished = true;
		foreach (AICarController criminal in allCriminals)
		{
			criminal.ForceFinnish();
		}

		float score = mytime;
		if (score > Config.currentMISSION.star3)
		{
			Config.winNbStar = 3;
		}
		else if (score > Config.currentMISSION.star2)
		{
			Config.winNbStar = 2;
		}
		else
		{
			Config.winNbStar = 1;
		}
		manageMission.WinMission();
	}
}
