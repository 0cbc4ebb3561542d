/*
 * Runs a timed rescue drive: a countdown starts at mission opt1 seconds, and the player must stop
 * near the beacon before it runs out. While Config.Step is stepInGame, Update counts down and shows the
 * remaining time in Config.winScore with one decimal. It also shows the ground distance to the
 * beacon in currentScore.
 */
using UnityEngine;

public class RescueMain : MonoBehaviour {

	float mytime=0;

	string Msg1="Go to the plane accident location\nGo fast !!";

	public bool isFinnished=false;
	Write myWrite;
	CarPhysics myPlayer;
	public Transform Beacon;
	ManageMission manageMission;

	void Awake(){
		myPlayer=GameObject.Find("Player").GetComponent<CarPhysics>();
		manageMission=GameObject.Find("Missions").GetComponent<ManageMission>();
	}
	// Use this for initialization
	void Start () {
		isFinnished=false;
		Config.currentScore=0;
		mytime=Config.currentMISSION.opt1;
		Config.winScore=mytime.ToString("F1");
		isFinnished=false;
		myWrite=(Write)GameObject.Find("Main Camera").GetComponent(typeof(Write));
		// When opt2 is 1, the message names a car accident instead.
		if(Config.currentMISSION.opt2==1){
			Msg1="Go to the car accident location\nGo fast !!";
		}
		myWrite.ecrireTopLeft(Msg1,0,true);
	}

	// Update is called once per frame
	void Update () {
		if(Config.Step==Config.stepInGame && !isFinnished){
			mytime-=Time.deltaTime;
			if(mytime<0){
				mytime=0;
				missionFailed();
			}
			Config.winScore=mytime.ToString("F1");
			// The distance ignores height and uses only x and z. currentScore is that distance
			// divided by 1.8 and rounded; for example, 90 units shows 50.
			float dis=Vector2.Distance(new Vector2(Beacon.position.x,Beacon.position.z),new Vector2(myPlayer.transform.position.x,myPlayer.transform.position.z));
			Config.currentScore=Mathf.RoundToInt(dis/1.8f);
			// Arrival needs both a speed under 10 and a ground distance under 30.
			if(!isFinnished && myPlayer.Speed<10 && dis<30){
				missionOK();
			}
		}
	}

	void missionFailed(){
		isFinnished=true;
		myWrite.hasFailedExplication=true;
		myWrite.failedExplication="It is too late...";
		manageMission.LostMission();
		
	}

	public void missionOK(){
		isFinnished=true;
		// Stars are based on the seconds left, read back from the one-decimal winScore. More time
		// left than star3 gives 3 stars.
		float score=float.Parse(Config.winScore);
		if(score>Config.currentMISSION.star3){
			Config.winNbStar=3;
		}
		else if(score>Config.currentMISSION.star2){
			Config.winNbStar=2;
		}else{
			Config.winNbStar=1;
		}
		Config.winScore=score.ToString();
		manageMission.WinMission();
	}
}
