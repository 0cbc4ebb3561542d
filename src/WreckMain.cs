/*
 * Runs the wreck-transport mission: Awake gathers scene objects and stores itself on the player,
 * Start resets scores and starts a camera intro that Update ends. Child trigger scripts call in
 * during play: slow-mode zones cap helicopter speed, the first grab moves the beacon to the yard,
 * and each delivered wreck raises currentScore2 until all are in, which points to the landing pad.
 * MissionOK turns currentScore into stars.
 */
using UnityEngine;

public class WreckMain : MonoBehaviour {
	Write myWrite;
	bool isFinnished;
	public bool StepIntro=true;
	bool onceGrab=true;
	public AudioSource audioOk;
	CanMagnet[] allChildren;
	public Aimant myAimant;
	public GameObject myBeacon;
	public Transform beaconPos2;
	
	public GameObject SlowModeGrab;
	
	CameraMove myCameraMove;
	public Transform CameraFirstPos;
	
	public bool SlowMode ;
	/// <summary>
	/// Read in Start before any slow mode, so ExitSlowMode can restore it after the cap of 15.
	/// </summary>
	float initSpeedHeli;
	HelicopterController myHeli;
	
	float count;
	
	public Transform ForcePosHeli;
	
	Clignote myWarn;
	
	void Awake () {
        // The child count is the number of deliveries needed to finish; element 0 is the intro
        // camera's target.
        allChildren = GameObject.Find("AllMagnet").GetComponentsInChildren<CanMagnet>();
		myWrite=(Write)GameObject.Find("Main Camera").GetComponent(typeof(Write));
		myCameraMove=(CameraMove)GameObject.Find("Main Camera").GetComponent(typeof(CameraMove));
		myHeli=GameObject.Find("Player").GetComponent<HelicopterController>();
		myWarn=(Clignote)GameObject.Find("EndMission").GetComponent(typeof(Clignote));
        isFinnished = false;

		PlayerMoveCopter2 myPlayerMove=(PlayerMoveCopter2)GameObject.Find("Player").GetComponent(typeof(PlayerMoveCopter2));
		myPlayerMove.myWreckMain=this;
		
    }
	
	void Start () {
		initSpeedHeli=myHeli.FORWARD_MAXSPEED;
		Config.winScore="0";
		Config.currentScore=0;
		Config.currentScore2=0;
		myWrite.ecrireTopLeft("Go to the wreck",0,true);
		myWrite.InstructionMsg("Help to clean the forest : Transport the wreck into the wrecking yard.",0.0f,0.5f);
		
		StartCameraIntro();
	}
	
	void StartCameraIntro() {
		myCameraMove.DecrocheAndGo(CameraFirstPos.position,allChildren[0].transform.position+Vector3.up*2,CameraFirstPos.right);
		Config.AllControl.SetActive(false);
		myBeacon.SetActive(false);
	}
	
	// Update is called once per frame
	void Update () {
		if(Config.Step==Config.stepInGameButNotReady)	Config.Step=Config.stepInGame;
		
		if(StepIntro) {
			count+=Time.deltaTime;
			
			// For the first 2 seconds clicks are ignored; after that a click, or 12 seconds total,
			// ends the intro.
			if(count>2) {
				if(Input.GetMouseButtonDown(0) || count>12) {
					StepIntro=false;
					myWrite.InstructionEnd();
					
					myCameraMove.StopDecroche(true);
					Config.AllControl.SetActive(true);
					myBeacon.SetActive(true);
				}
			}
		}
	}
	
	public void missionPREOK() {
		ExitSlowMode();
		isFinnished=true;
		myWrite.ecrireTopLeft("Good Job ! Land on the pad",2,true);
		myBeacon.SetActive(false);
	
		myWrite.changeBeacon(GameObject.Find("EndMission").transform);
		
		myWarn.setWarning(true);
		
	}
	
	public void MissionOK() {
		// With star3 of 10 and star2 of 5, a score of 7 gives 2 stars; any lower score still gives
		// 1.
		if(Config.currentScore>=Config.currentMISSION.star3) {
			Config.winNbStar=3;
		}
		else if(Config.currentScore>=Config.currentMISSION.star2) {
			Config.winNbStar=2;
		}
		else{
			Config.winNbStar=1;
		}
		
		Config.winScore=Config.currentScore.ToString(); 
		
		Config.ForcePositionCopter=ForcePosHeli.position;
		Config.ForceRotationCopter=ForcePosHeli.rotation;
	}
	
	public void getStar() {
		GetComponent<AudioSource>().Play();
		Config.currentScore++;
	}
	
	public void SecondBT() {
		myAimant.DettachObj();
	}
	
	public void EnterSlowMode(int id){
		// missionPREOK exits slow mode before setting isFinnished, so the restored speed stays
		// fixed afterwards.
		if(isFinnished)	return;
		
		// Repeat entries while already slowed show no new message; id 0 prompts a grab, any other
		// id a drop.
		if(!SlowMode){
			SlowMode=true;
			myHeli.FORWARD_MAXSPEED=15;
			myHeli.ChangeAllMaxspeed();
			if (id==0) myWrite.InstructionMsg("Grab the old car with your magnet.",6,0.3f);
			else myWrite.InstructionMsg("Drop the old car on the platform.",6,0.3f);
		}
	}
	
	public void ExitSlowMode(){
		if(isFinnished)	return;
		
		if(SlowMode){
			SlowMode=false;
			myHeli.FORWARD_MAXSPEED=initSpeedHeli;
			myHeli.ChangeAllMaxspeed();
		}
	}
	
	public void AttachCar(){
		// onceGrab limits the messages and beacon move to the first attach.
		if(onceGrab){
			myWrite.InstructionMsg("Great, now go to the wrecking yard.",6,0.3f);
			myWrite.ecrireTopLeft("Go to the wrecking yard",0,true);
			onceGrab=false;
			SlowModeGrab.SetActive(false);
			myBeacon.transform.position=beaconPos2.position;
			myWrite.changeBeacon(myBeacon.transform);
			ExitSlowMode();
		}
	}

    public void OneMoreTrash()
    {
		if(isFinnished)	return;
		myAimant.DettachObj();
		audioOk.Play();
		Config.currentScore2 = Config.currentScore2 + 1f;
		// With 3 wrecks, the third delivery calls missionPREOK; later deliveries are ignored
		// through isFinnished.
		if (Config.currentScore2 >= allChildren.Length) missionPREOK();
    }
	
	
}
