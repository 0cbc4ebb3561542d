/*
 * Runs the helicopter ladder rescue as a step machine: an intro camera shot, flying to a beacon, a
 * slow approach, an automated ladder climb, then a flight back to base. Transitions come from
 * outside calls: EnterSlowMode, EnterLadderCheck and SafeInCopter each act only from the expected
 * step, so duplicate or out-of-order calls are ignored. DeathMan ends the mission as lost. Awake
 * registers this component on the player's PlayerMoveCopter2, and SecondBT toggles the rope from
 * the GUI. Collected stars raise Config.currentScore, which MissionOK turns into a star rating.
 */
using UnityEngine;

public class RescueHeli : MonoBehaviour {

	bool isFinnished=false;
	ManageGUI myGui;
	bool SecondBTOn=false;
	CameraMove myCameraMove;

	public Transform CameraFirstPos;
	public Transform CameraClimbLadder;
	public ManBrain myMan;
	public Ladder myLadder;

	ManageMission manageMission;

	public GameObject CheckLadder;
	public int Step;
	Write myWrite;
	float count=0;
	public Transform Beacon1pos;
	public Transform Beacon2pos;
	public Transform Beacon2bpos;
	public Transform Beacon;
	HelicopterController myHeli;
	Clignote myWarn;

	const int stepIntro=0;
	const int stepGoBeacon=1;
	const int stepSlowMode=2;
	const int stepLadder=3;
	const int stepMenInCopter=4;
	public const int stepManClimbLadder=5;
	const int stepGoBack=6;
	bool once=false;
	float initSpeedHeli;
	public GameObject Star2;

	/// <summary>
	/// The message wording switches to "woman" and "her" when mission opt1 is 1.
	/// </summary>
	string manwoman="man";
	string herhim="him";

	void Awake(){
		myGui=(ManageGUI)GameObject.Find("GuiControl").GetComponent(typeof(ManageGUI));
		myCameraMove=(CameraMove)GameObject.Find("Main Camera").GetComponent(typeof(CameraMove));
		myWrite=(Write)GameObject.Find("Main Camera").GetComponent(typeof(Write));
		myHeli=GameObject.Find("Player").GetComponent<HelicopterController>();
		myWarn=(Clignote)GameObject.Find("EndMission").GetComponent(typeof(Clignote));
		manageMission=GameObject.Find("Missions").GetComponent<ManageMission>();
		PlayerMoveCopter2 myPlayerMove=(PlayerMoveCopter2)GameObject.Find("Player").GetComponent(typeof(PlayerMoveCopter2));
		myPlayerMove.myRescueHeli=this;
	}

	// Use this for initialization
	void Start () {
		Config.winScore="0";
		Config.currentScore=0;
		Config.currentScore2=0;
		// Stores the helicopter's normal top speed so SafeInCopter can restore it after the slow
		// phase caps it at 15.
		initSpeedHeli=myHeli.FORWARD_MAXSPEED;
		myGui.RefreshSecondBTTexture(false);
		Star2.SetActive(false);
		CheckLadder.SetActive(false);
		if(Config.currentMISSION.opt1==1){
			manwoman="woman";
			herhim="her";
		}
		isFinnished=false;
		count=0;
		Step=stepIntro;
		StartCameraIntro();
		myWrite.InstructionMsg("A "+manwoman+" need help. Go with your copter to help "+herhim,0f,1f);
	}


	void StartCameraIntro(){
		myCameraMove.DecrocheAndGo(CameraFirstPos.position,myMan.transform.position+myMan.transform.up*2,CameraFirstPos.right);
		Config.AllControl.SetActive(false);
	}

	// Update is called once per frame
	void Update () {
		if(isFinnished)
			return;
		switch(Step){
		case stepIntro:
			count+=Time.deltaTime;
			// The intro can't be skipped in its first 2 seconds. After that, a click or reaching
			// 10 seconds moves on to flying to the first beacon.
			if(count>2){
				if(Input.GetMouseButtonDown(0) || count>10){
					Step=stepGoBeacon;
					count=0;
					myWrite.InstructionEnd();
					myCameraMove.StopDecroche(true);
					Config.AllControl.SetActive(true);
					Beacon.position=Beacon1pos.position;
					myWrite.ecrireTopLeft("Go help the "+manwoman,0,true);
				}
			}
			break;
		case stepGoBeacon:
			break;
		case stepSlowMode:
			break;
		case stepLadder:
			break;
		case stepMenInCopter:
			break;
		case stepManClimbLadder:
			// During the climb the helicopter is held in place every frame. The man starts
			// climbing only once, when the ladder reports ready; the once flag set in
			// EnterLadderCheck stops repeats.
			myHeli.SetForceReset();
			if(myLadder.isLadderReady && once){
				once=false;
				myMan.GoLadder();
			}
			break;
		case stepGoBack:
			break;
		}
	}


	public void MissionOK(){
		isFinnished=true;
		myMan.OutCopter();
		// The star rating compares collected stars with star3 and star2, after the man has left
		// the helicopter.
		if(Config.currentScore>=Config.currentMISSION.star3){
			Config.winNbStar=3;
		}
		else if(Config.currentScore>=Config.currentMISSION.star2){
			Config.winNbStar=2;
		}else{
			Config.winNbStar=1;
		}
		Config.winScore=Config.currentScore.ToString();
	}

	public void SecondBT(){
		// The GUI texture is refreshed with the state before the toggle, and SecondBTOn records
		// whether the rope is out.
		myGui.RefreshSecondBTTexture(SecondBTOn);
		if(!SecondBTOn){
			myLadder.ExtandRope();
		}else{
			myLadder.RetractRope();
		}
		SecondBTOn=!SecondBTOn;
	}

	public void EnterSlowMode(){
		if(isFinnished)
			return;
		if(Step==stepGoBeacon){
			Step=stepSlowMode;
			myHeli.FORWARD_MAXSPEED=15;
			myHeli.ChangeAllMaxspeed();
			myWrite.InstructionMsg("Great, now drop the ladder, and go to the checkpoint",7,0.3f);
			Beacon.gameObject.SetActive(false);
			CheckLadder.SetActive(true);
		}
	}

	public void EnterLadderCheck(){
		if(isFinnished)
			return;
		if(Step==stepSlowMode){
			// This jumps straight to the climb step. The helicopter is snapped onto the
			// checkpoint's position and rotation, and controls and GUI are hidden. ForceDrag 5
			// damps its motion while the camera watches the ladder from below.
			Step=stepManClimbLadder;
			myLadder.ExtandRope();
			Config.AllControl.SetActive(false);
			Config.showGUI=false;
			once=true;
			myHeli.transform.position=CheckLadder.transform.position;
			myHeli.transform.rotation=CheckLadder.transform.rotation;
			myCameraMove.DecrocheAndGo(CameraClimbLadder.position,myHeli.transform.position-myHeli.transform.up*4+myHeli.transform.forward*8,Vector3.zero);
			myHeli.ForceDrag=5;
			CheckLadder.SetActive(false);
		}
	}
	public void SafeInCopter(){
		if(isFinnished)
			return;
		if(Step==stepManClimbLadder){
			// Restores controls, full speed and zero drag, turns the warning on, moves the beacon
			// to the base and shows the second star.
			Step=stepGoBack;
			Config.AllControl.SetActive(true);
			myLadder.RetractRope();
			myCameraMove.StopDecroche(true);
			myHeli.ForceDrag=0;
			myWarn.setWarning(true);
			Beacon.position=Beacon2pos.position;
			Beacon.gameObject.SetActive(true);
			myWrite.InstructionMsg("Go back to the base",5,1);
			myWrite.ecrireTopLeft("Go back to the base",0,true);
			myHeli.FORWARD_MAXSPEED=initSpeedHeli;
			myHeli.ChangeAllMaxspeed();
			Config.showGUI=true;
			// Looking at a point at the helicopter's own height keeps the turn to yaw only.
			myHeli.transform.LookAt(new Vector3(Beacon2bpos.position.x,myHeli.transform.position.y,Beacon2bpos.position.z));
			Star2.SetActive(true);
		}
	}

	public void DeathMan(){
		isFinnished=true;
		myWrite.hasFailedExplication=true;
		myWrite.failedExplication="You have hurt the "+manwoman;
		manageMission.LostMission();
		
	}

	/// <summary>
	/// Plays the pickup sound and counts one more star toward MissionOK's rating.
	/// </summary>
	public void getStar(){
		GetComponent<AudioSource>().Play();
		Config.currentScore++;
	}
}
