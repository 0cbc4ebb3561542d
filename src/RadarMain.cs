/*
 * Drives the chase mission, in which the player must stay in contact with the fleeing car long
 * enough to arrest it. For the first 2.4 seconds Update keeps resetting the player and the camera
 * view. Start schedules the radar flash, the camera return and the gyro in sequence. RadarCollide
 * reports contact to currentlyCollide, which fills an arrest percentage in Config.currentScore2,
 * and RadarStar adds collected stars through getStar.
 */
using UnityEngine;

public class RadarMain : MonoBehaviour {

	Write myWrite;
	CarPhysics myPlayer;
	RadarFlash myRadar;
	PlayerMove playerMove;
	float waitBeforeStart=5f;
	public float waitCoef=1f;
	public float TimeToArrest=5;
	float timeArrest=0;
	ManageMission manageMission;


	bool isFinnished=false;
	public AIMain myAICar;
	GyroManage myGyro;
	CameraMove myCameraMove;

	void Awake(){
		myWrite=(Write)GameObject.Find("Main Camera").GetComponent(typeof(Write));
		playerMove=(PlayerMove)GameObject.Find("Player").GetComponent(typeof(PlayerMove));
		manageMission=GameObject.Find("Missions").GetComponent<ManageMission>();
		myGyro=(GyroManage)GameObject.Find("Player").GetComponent(typeof(GyroManage));
		myCameraMove=(CameraMove)GameObject.Find("Main Camera").GetComponent(typeof(CameraMove));
		myRadar=(RadarFlash)GetComponentInChildren(typeof(RadarFlash));
		waitBeforeStart=2.4f;
		timeArrest=0;
		isFinnished=false;
	}

	// Use this for initialization
	void Start () {
		Config.winScore="0";
		Config.currentScore=0;
		Config.currentScore2=0;
		myWrite.ecrireTopLeft("Chase and collide the car\nto arrest it",0,true);
		Invoke("FlashRadar",2f*waitCoef);
		// The timing order is: flash at 2*waitCoef, camera reset half a second later, and gyro one
		// second after the flash.
		Invoke("RetourCam",2f*waitCoef+0.5f);
		Invoke("ActiveGyro",2f*waitCoef+1);
		myCameraMove.setRotate(new Vector3(0,80,0));
	}



	void FlashRadar(){
		myRadar.activeFlash();
	}

	void RetourCam(){
		myCameraMove.setResetView(true);
	}

	void ActiveGyro(){
		myGyro.SetForceGyro(true);
	}

	public void currentlyCollide(){
		if(isFinnished)
			return;
		timeArrest+=Time.deltaTime;
		// Contact time adds up across separate touches and is not reset when contact breaks. With
		// TimeToArrest 5, 2.5 seconds of total contact shows 50.
		Config.currentScore2=Mathf.Ceil((timeArrest/TimeToArrest)*100);
		if(Config.currentScore2>=100){
			MissionOK();
		}
	}

	// Update is called once per frame
	void Update () {
		if(waitBeforeStart>=0){
			waitBeforeStart-=Time.deltaTime;
			playerMove.Reset(false);
			myCameraMove.setResetView(false);
		}
		// The fleeing car reaching the end of its route has got away.
		if(!isFinnished && myAICar.isFinnish){
			MissionFailed();
		}
	}


	public void MissionOK(){
		isFinnished=true;
		myAICar.ForceFinnish();
		// The star rating follows the number of collected stars, compared against the mission's
		// star3 and star2 thresholds.
		if(Config.currentScore>=Config.currentMISSION.star3){
			Config.winNbStar=3;
		}
		else if(Config.currentScore>=Config.currentMISSION.star2){
			Config.winNbStar=2;
		}else{
			Config.winNbStar=1;
		}
		Config.winScore=Config.currentScore.ToString();
		manageMission.WinMission();
	}

	public void MissionFailed(){
		isFinnished=true;
		myWrite.hasFailedExplication=true;
		myWrite.failedExplication="Criminal got away!";
		manageMission.LostMission();
		
	}

	public void getStar(){
		GetComponent<AudioSource>().Play();
		Config.currentScore++;
	}

}
