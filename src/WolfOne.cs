using UnityEngine;

public class WolfOne : MonoBehaviour {
	
	private Animation myAnim;						// The reference of the animation
	
	public float MAXSPEED=0.1f;
	public float MAXTURN=0.5f;
	public bool isOut;
	public bool isAlmostOut;
	
	private int stepAnim;							// Initially, it's the "idling" step
													// ID : 0 = IDLE; 1 = ATTACK; 2 = RUN
	
	private Rigidbody thisRigidbody;				
	private Transform thisTransform;
	private Param2Point myParam2Point;				// The parameters calculate between 2 points
	private WolfCheck currentCheck;					// The wolf checkpoint that the wolf needs to get to
	public WolfCheck firstCheck;					// The first check of the wolf when appear in the scene
	private Vector3 vGoal;							// The vGoal is the final destination where the wolf wants to reach
	private BirdExt myMission;						// The reference of the main mission, where some functions will be called in
											
	private float countTime;						// Count the time to call/ perform some tasks
	private int check;
	private float currentSpeedMove;					// The current speed of the animal when moving
	
	// Reference from other scripts END here
	//**************************
	
	void Awake() {									// Called when the script awake
		
		myMission=(BirdExt)GameObject.Find("Mission").GetComponent(typeof(BirdExt));
													// Take the reference of the focused object, passed to the Mission object,
													// in order to perform calling tasks 
		
		myAnim=GetComponent<Animation>();			// Get the animation of the animal
		myAnim.Play(SheepOrWolfAnim("idle"));		// Call the IDLE step at Awake ; the return string value of the function "SheepOrWolfAnim"
     	stepAnim=0;									// Set the step to 0
		countTime=0.0f;								// Initially, the time is 0
		
		// Reference from other scripts START here
		
		thisRigidbody=GetComponent<Rigidbody>();	// Reference the rigidbody of the object
		thisTransform=transform;					// Reference the transform of the object
		myParam2Point= new Param2Point();			// Reference the calculating between 2 points
		
		currentCheck=firstCheck;					// The wolf's current check
		vGoal=firstCheck.transform.position;		// The position of the check
	}
	
	void FixedUpdate() {							// Called every fixed animation frame
		if (Config.Step!=Config.stepInGame || isOut) { 
			return;
		}
		
		if(stepAnim == 1) {							// ATTACK
			countTime=countTime+Time.fixedDeltaTime;// Count the time that performing ATTACK
			if(countTime >= 0.7f) {					// If countTime is greater or equal to 0.7
				stepAnim=0;							// Set the stepAnimation to 0
				myAnim.CrossFade(SheepOrWolfAnim("idle"));	// Back to IDLE step
			}
		}
		if(stepAnim == 2) {							// RUN
			float dis=moveGo(vGoal);				// Move the object and the return distance is between current position and the goal 
			
			if(dis < currentCheck.minDistanceOK) {	// If the distance is lower than the minDistanceOK variable in WolfCheck.cs script,
													// the checkpoint is reached
				
				if (currentCheck.nextId != null) {	// currentCheck.nextId is the next checkpoint that must be reached correctly
					currentCheck=currentCheck.nextId;
					vGoal=currentCheck.transform.position;
					if(Config.currentMISSION.opt1==2) {
						stepAnim=0;
						myAnim.CrossFade(SheepOrWolfAnim("idle"));	// Change to the IDLE state
						isAlmostOut=false;
					}
				}
				else {								// If the currentCheck.nextId is null, it means the wolf or the sheep
													// reached the lastest checkpoint, so the animal is officially out of the scene
					
					isOut=true;						// isOut : Boolean value
					myMission.OneMore();			// Called the OneMore function from BirdExt script
					stepAnim=0;						// The final step must be to remain "IDLE"
					thisRigidbody.isKinematic=true;	// Set the rigid body to won't receiving any physics interaction
					myAnim.CrossFade(SheepOrWolfAnim("idle"));	// Going to "IDLE" step again
				}
			}
		}
	}
	
	public void GoNextCheck() {						// Go to the next check of the wolf
		if(stepAnim == 2)	return;					// If the wolf is already at "RUN" state, do nothing
		
		check++;
		isAlmostOut=true;							// Start by move
		stepAnim=2;
		myAnim.CrossFade(SheepOrWolfAnim("run"));	// Change to "RUN" state
		currentSpeedMove=0.0f;
		if(Config.currentMISSION.opt1==2) {
			GetComponent<AudioSource>().Play();
		}
	}
	
	public void Attack() {
		if(stepAnim == 1 || stepAnim == 2)	return;
		
		stepAnim=1;
		countTime=0.0f;
		myAnim.CrossFade(SheepOrWolfAnim("attack"));
		
		if(Config.currentMISSION.opt1==1)	GetComponent<AudioSource>().Play();
	}
	
	float moveGo(Vector3 goal) {					// Let the wolf move by calculating the vGoal and the thisTransform.position 
		
		myParam2Point.calculParam(thisTransform.position, vGoal, thisTransform.eulerAngles.y);
		
		// Calculate the speed
		float goalSpeedMove=Mathf.Clamp(myParam2Point.distanceXZ/45, -MAXSPEED, MAXSPEED);
		float goalTurn=Mathf.Clamp(myParam2Point.angleXZ/45, -MAXTURN, MAXTURN);
		
		// Animal keeps a constantPower as the animal is moving
		currentSpeedMove=Mathf.Lerp(currentSpeedMove, goalSpeedMove, Time.fixedDeltaTime*6);
		
		// Move the animal
		thisRigidbody.MovePosition(thisTransform.position+thisTransform.TransformDirection(new Vector3(0,0, currentSpeedMove)));
		
		// Rotate the animal
		Vector3 rot=thisTransform.eulerAngles;
		rot.y=rot.y+goalTurn;
		thisRigidbody.MoveRotation(Quaternion.Euler(rot));
		
		return myParam2Point.distanceXZ;			// Give back the current distance
	}
	
	void Death() {
		isOut=true;
		myMission.OneMore(); 
		GetComponent<Animation>()["death"].speed=2;
		myAnim.CrossFade(SheepOrWolfAnim("death"));
		thisRigidbody.constraints=RigidbodyConstraints.FreezeRotationX |RigidbodyConstraints.FreezeRotationZ;
	}
	
	void OnCollisionEnter(Collision check) {				// Called when the object collides something
		if(Config.Step!=Config.stepInGame || isOut)	return; 
		
		if(check.gameObject.layer == 8) {					// Check the layer of the collided object
			myMission.TouchObject();						// Call the TouchObject function from BirdExt
			Death();										// Called "Death" function
		}
	}
	
	string SheepOrWolfAnim(string anim) {						// Returns the corresponding animation between the wolfs and the sheeps
		
		if(anim == "idle") {					// Return the "IDLE" animation
			if(Config.currentMISSION.opt1==1) {
				return("idleLookAround");
			}
			else {
				return("idle1");
			}
		}
		else if(anim == "run") {				// Return the "RUN" or "WALK" animation
			if(Config.currentMISSION.opt1==1) {
				return("run");
			}
			else {
				if(check==1) {
					MAXSPEED=0.11f;
					return ("run");
				}
				else {
					MAXSPEED=0.05f;
					return("walk");
				}
			}
		}
		else if(anim == "death") {				// Return the "DEATH" animation
			if(Config.currentMISSION.opt1==1) {
				return("death");
			}
			else {
				return("death");
			}
		}
		else if(anim == "attack") {
			if(Config.currentMISSION.opt1==1) {
				return("standBite");
			}
			else {
				return("idle1");
			}
		}
		else {
			return string.Empty;
		}
	}
}
