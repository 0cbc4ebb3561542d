/*
 * Runs the shake-off mission (type 43): police cars, AICarControllers under this object, chase
 * the player. Each frame one of them stays in contact, GetCarDamage fills the arrest gauge
 * (Config.CarDamage, shown as "Arrest : n %") by 1/TimeToArrest per second; a full gauge fails
 * the mission. The mission is won once every chaser has crashed or given up, and the less the
 * gauge filled, the more stars: at most star3 percent gives 3, at most star2 gives 2.
 */
using UnityEngine;

public class ShakeoffMain : MonoBehaviour {

	public float TimeToArrest = 5f;

	bool isFinnished;
	Write myWrite;
	ManageMission manageMission;
	AICarController[] allChasers;

	void Awake()
	{
		myWrite = (Write)GameObject.Find("Main Camera").GetComponent(typeof(Write));
		manageMission = GameObject.Find("Missions").GetComponent<ManageMission>();
		isFinnished = false;
	}

	void Start()
	{
		allChasers = GetComponentsInChildren<AICarController>();
		Config.winScore = "0";
		Config.currentScore = 0;
		Config.CarDamage = 0f;
		Config.ShowCarDamage = true;
		myWrite.ecrireTopLeft("Shake off the police\nDon't get arrested", 0, false);
	}

	void OnDisable()
	{
		Config.ShowCarDamage = false;
		Config.CarDamage = 1f;
	}

	public void GetCarDamage()
	{
		if (Config.Step != Config.stepInGame || isFinnished)
			return;

		Config.CarDamage += Time.deltaTime / TimeToArrest;
		if (Config.CarDamage >= 1f)
		{
			Config.CarDamage = 1f;
			missionFailed();
		}
	}

	void Update()
	{
		if (Config.Step != Config.stepInGame || isFinnished)
			return;

		foreach (AICarController chaser in allChasers)
		{
			if (!chaser.IsCrashed && !chaser.IsGiveUp)
				return;
		}
		MissionOK();
	}

	void missionFailed()
	{
		isFinnished = true;
		myWrite.hasFailedExplication = true;
		myWrite.failedExplication = "You have been arrested!";
		manageMission.LostMission();
	}

	public void MissionOK()
	{
		isFinnished = true;
		foreach (AICarController chaser in allChasers)
		{
			chaser.ForceFinnish();
		}

		float arrest = Mathf.Round(Config.CarDamage * 100f);
		if (arrest <= Config.currentMISSION.star3)
		{
			Config.winNbStar = 3;
		}
		else if (arrest <= Config.currentMISSION.star2)
		{
			Config.winNbStar = 2;
		}
		else
		{
			Config.winNbStar = 1;
		}
		Config.winScore = arrest.ToString("F0");
		manageMission.WinMission();
	}
}
