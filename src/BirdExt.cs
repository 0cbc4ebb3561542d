/*
 * The herding mission (wolves when opt1 is 1, sheep otherwise), on the object "Mission". The
 * animals (WolfOne) of the mission wait at their checks; one that the helicopter comes within
 * distAttack of attacks it (Attack), and within distScare it is driven on to its next check
 * (GoNextCheck). Each animal out at the end of its route, or killed by the helicopter, calls
 * OneMore (Config.currentScore counts them); a touch calls TouchObject (Config.currentScore2
 * counts them). With every animal out, the time gives the stars as the slalom does: within star2
 * and untouched 3, within star2 2, else 1; then the mission is won.
 */
using UnityEngine;

public class BirdExt : MonoBehaviour {

	public float distScare = 25f;
	public float distAttack = 40f;

	Write myWrite;
	ManageMission manageMission;
	Transform myHeli;
	WolfOne[] allAnimals;
	int nbOut;
	int nbTouch;
	bool isFinnished;
	float mytime;
	string animals = "sheep";

	void Awake() {
		myWrite = (Write)GameObject.Find("Main Camera").GetComponent(typeof(Write));
		manageMission = GameObject.Find("Missions").GetComponent<ManageMission>();
		myHeli = GameObject.Find("Player").transform;
	}

	void Start() {
		allAnimals = transform.root.GetComponentsInChildren<WolfOne>();
		Config.winScore = "0";
		Config.currentScore = 0;
		Config.currentScore2 = 0;
		nbOut = 0;
		nbTouch = 0;
		mytime = 0;
		isFinnished = false;
		if (Config.currentMISSION.opt1 == 1) {
			animals = "wolves";
		}
		myWrite.ecrireTopLeft("Drive the " + animals + " out", 0, true);
		myWrite.InstructionMsg("Fly close to the " + animals + " to drive them along their way, without touching them.", 7, 0.5f);
	}

	void Update() {
		if (Config.Step == Config.stepInGameButNotReady) Config.Step = Config.stepInGame;
		if (isFinnished)
			return;

		if (Config.Step == Config.stepInGame) {
			mytime += Time.deltaTime;
			Config.winScore = mytime.ToString("F1");
		}

		foreach (WolfOne one in allAnimals) {
			if (one == null || one.isOut)
				continue;
			float dist = Utils.DistanceFast(myHeli.position, one.transform.position);
			if (dist < distScare) {
				one.GoNextCheck();
			} else if (dist < distAttack) {
				one.Attack();
			}
		}
	}

	public void OneMore() {
		if (isFinnished)
			return;
		nbOut++;
		Config.currentScore = nbOut;
		if (nbOut >= allAnimals.Length) {
			MissionOK();
		}
	}

	public void TouchObject() {
		if (isFinnished)
			return;
		nbTouch++;
		Config.currentScore2 = nbTouch;
		myWrite.InstructionMsg("Don't touch the " + animals + " !", 3, 0.3f);
	}

	void MissionOK() {
		isFinnished = true;
		float timer = Mathf.Round(mytime * 10f) / 10f;
		if (nbTouch == 0 && timer <= Config.currentMISSION.star2) {
			Config.winNbStar = 3;
		} else if (timer <= Config.currentMISSION.star2) {
			Config.winNbStar = 2;
		} else {
			Config.winNbStar = 1;
		}
		Config.winScore = timer.ToString("F1");
		myWrite.ecrireTopLeft("Good job !", 2, false);
		Invoke("fin", 2);
	}

	void fin() {
		manageMission.WinMission();
	}
}
