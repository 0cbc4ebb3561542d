/*
 * Drives a helicopter by writing the rigidbody velocity directly instead of applying forces.
 * setForce stores the inputs: 1 is yaw, 2 altitude, 3 forward and 4 strafe. FixedUpdate turns
 * altitude, forward and strafe into clamped, damped speeds and rotates them by the current yaw.
 * Update integrates the yaw rate and tilts modelHeli toward the roll and pitch targets from
 * setGoalRotZ and setGoalRotY. Atterissage == 1 means landed and stops all of this. Reset and
 * landing contacts set it to 1, and nothing in this class sets it back to 0. Entering trigger
 * layers 4 or 19 turns gravity on, which hands motion over to the physics engine.
 */
using UnityEngine;

public class CopterPhysique : MonoBehaviour {
	
	private Rigidbody thisRigidbody;
	private Transform thisTransform;
	private Transform modelHeli;

	public float forceX;
	public float forceY;
	public float forceZ;
	public float forceXZ;

	/// <summary>
	/// Current speeds: vitesseX is a yaw rate in degrees per second, the other three are
	/// world-space speeds along vertical, forward and sideways.
	/// </summary>
	public float vitesseX;
	public float vitesseY;
	public float vitesseZ;
	public float vitesseXZ;

	public float MAXPSEED_ALTITUDE = 7.7f;
	public float MAXPSEED_TRANSLATION = 8.8f;
	public float MAXPSEED_STRAFE = 7.2f;

	public float ATTENUATION_ROTATION = 35f;

	/// <summary>
	/// Cap on the yaw rate: yaw acceleration shrinks to zero as vitesseX approaches this value.
	/// </summary>
	const float MAXPSEED_ROTATION = 49f;
	
	const float ATTENUATION_TRANSLATION = 6;
	const float ATTENUATION_ALTITUDE = 5.8f;
	const float ATTENUATION_ROTATION0 = 20;

	const float ACCELERATION_ROTATION = 139;

	public float ACCELERATION_TRANSLATION = 25;
	public float ACCELERATION_ALTITUDE = 15;

	private Vector3 moveVel;
	private float delatTime;
	
	public float MAX_ROTATION_Z = 14;
	public float MAX_ROTATION_Y = 13;
	public float MAX_ACCROTATION_HELIZ = 20;
	public float MAX_ACCROTATION_HELIY = 15;
	
	/// <summary>
	/// Sign of the idle vertical bob, taken from the last vertical direction while not stable.
	/// </summary>
	private int sensStable = 1;


	/// <summary>
	/// 1 means landed: FixedUpdate does nothing and Update only animates the model tilt.
	/// </summary>
	public int Atterissage = 1;
	private int sensZ = -1;


	void Start(){

		thisRigidbody = GetComponent<Rigidbody>();
		thisTransform = transform;
		modelHeli = GameObject.Find("ApacheModele").transform;

		Reset(true);
	}


	void OnTriggerEnter(Collider check){
		
		// Gravity, high drag and free rotation let the physics engine take over. FixedUpdate
		// returns early while useGravity is true, so the input no longer controls the craft.
		if(check.gameObject.layer == 4 && Config.Step == Config.stepInGame)
		{
			thisRigidbody.useGravity = true;
			thisRigidbody.drag = 13;
			thisRigidbody.angularDrag = 5;
			thisRigidbody.freezeRotation = false;

		}else if(check.gameObject.layer == 19 && Config.Step == Config.stepInGame)
		{
			thisRigidbody.useGravity = true;
			thisRigidbody.freezeRotation = false;
			
			thisRigidbody.drag = 10;
			thisRigidbody.angularDrag = 5;
			// Reset(false) clears speeds and sets Atterissage to 1 without levelling the model.
			Reset (false);

		}
	}

	/// <summary>
	/// Set to 1 after a landing and cleared when contact with layer 9 ends, so a single contact
	/// cannot trigger a second landing.
	/// </summary>
	int stepAtterissage;

	void OnCollisionEnter(Collision check){

		if(check.gameObject.layer == 9){
			
			
			// Landing needs three things: flying, near-zero horizontal speed (under 5 on both
			// axes), and not climbing.
			if(stepAtterissage == 0 && Atterissage == 0 && isAlmostStop())
			{
				
				foreach(ContactPoint contact in check.contacts) {
				
					// Only a contact facing almost straight up counts; the first such contact
					// lands the craft and freezes it as kinematic.
					if(isHorizontale(contact.normal)) 
					{
						Atterissage = 1;
						stepAtterissage = 1;
						Reset(true);
						
						thisRigidbody.isKinematic = true;
						break;
					}
					
				}

				
				
			}
			
			
		}


	}
	/// <summary>
	/// Makes the craft tumble under gravity, with a torque whose sign comes from
	/// Utils.nbRandomSens. Reset(false) runs before the local push of 100 up and 1000 forward, so
	/// that push is not cleared by its velocity zeroing.
	/// </summary>
	public void HeliFailedFall(){


			
			thisRigidbody.useGravity = true;
			thisRigidbody.freezeRotation = false;
			
			thisRigidbody.drag = 3;
			thisRigidbody.angularDrag = 1;
			int sens = Utils.nbRandomSens();
			thisRigidbody.AddTorque(new Vector3(sens*200,0,sens*100));
			Reset (false);

			thisRigidbody.AddRelativeForce(new Vector3(0,100,1000),ForceMode.Force);




	}
	void OnCollisionStay(Collision check){
		
		if(check.gameObject.layer == 9){
			
			// Repeats the landing test while contact lasts, because speed may drop below the
			// limits only after the first touch.
			if(stepAtterissage == 0 && Atterissage == 0 && isAlmostStop())
			{
				foreach(ContactPoint contact in check.contacts) {
					
					
					
					if(isHorizontale(contact.normal)) 
					{
						
						Atterissage = 1;
						stepAtterissage = 1;
						Reset(true);
						
						thisRigidbody.isKinematic = true;
						
						break;
					}
				}
				
			}
			
			
			
		}		
	}	

	void OnCollisionExit(Collision check){
		if(check.gameObject.layer == 9){
			stepAtterissage = 0;
		}
	}

	/// <summary>
	/// True when the normal is within about 0.05 of straight up on each horizontal axis.
	/// </summary>
	private bool isHorizontale(Vector3 normal){
		if(normal.y > 0.95f && Mathf.Abs(normal.x) < 0.05f && Mathf.Abs(normal.z) < 0.05f)
		{
			return true;
		}
		
		return false;
	}
	
	private bool isAlmostStop(){
		if(Mathf.Abs(vitesseZ) < 5 && Mathf.Abs(vitesseXZ) <5 && vitesseY <= 0){
			return true;
		}
		
		return false;
	}



	/// <summary>
	/// isStable is true while all speeds are small; countStable is the time spent in that state,
	/// which drives the bob.
	/// </summary>
	bool isStable = false;
	float countStable = 0;

	void FixedUpdate(){
		
		// Flying only: when landed or under gravity, this class leaves the rigidbody alone.
		if(Atterissage == 1 || thisRigidbody.useGravity) return;

		delatTime = Time.fixedDeltaTime;
		moveVel.x = 0;
		moveVel.y = 0;
		moveVel.z = 0;

		
		vitesseY += forceY * delatTime;
		// Each speed is integrated from its input, clamped to its max, then pulled toward zero by
		// a fixed step. Example: with a 0.02 s step, vitesseY drops by 5.8*0.02 = 0.116 per step
		// once the input stops.
		vitesseY = Mathf.Clamp(vitesseY, -1*MAXPSEED_ALTITUDE, MAXPSEED_ALTITUDE);
		
		if(vitesseY < 0 && !isStable){
			sensStable = 1;
		}else if(vitesseY > 0 && !isStable){
			sensStable = -1;
		}

		if(vitesseY != 0)
		{
			vitesseY = attenuation(vitesseY, ATTENUATION_ALTITUDE*delatTime);
		}
		
		moveVel.y = vitesseY;

		// Below these thresholds the vertical velocity is replaced by a bob of two sines with
		// amplitude 0.15 each, so it stays within about ±0.3. The bob starts at zero and its sign
		// is sensStable, the opposite of the last vertical movement.
		if(Mathf.Abs(vitesseY) > 0.25f || Mathf.Abs(vitesseZ) > 3.25f || Mathf.Abs(vitesseX) > 2.25f){
			isStable = false;
		}else{
			if(Atterissage == 0){
				if(!isStable){
					isStable = true;
					countStable = 0;
				}
				countStable+=delatTime;
				float altitude = 0.15f*(Mathf.Sin(countStable*1.6f)+ Mathf.Sin(countStable*1.6f*1.7f));
				
				moveVel.y = altitude * sensStable;
			}
		}

		vitesseZ += forceZ * delatTime;
		vitesseZ = Mathf.Clamp(vitesseZ,-1*MAXPSEED_TRANSLATION,MAXPSEED_TRANSLATION);
		
		if(vitesseZ != 0)
		{
			vitesseZ = attenuation(vitesseZ,ATTENUATION_TRANSLATION*delatTime);
		}

		// Forward speed is rotated by the yaw: at 90 degrees it moves along +x. The strafe terms
		// below use the matching sideways axis (cos, -sin).
		moveVel.x = vitesseZ*Mathf.Sin(thisTransform.eulerAngles.y * Mathf.Deg2Rad);
		moveVel.z = vitesseZ*Mathf.Cos(thisTransform.eulerAngles.y * Mathf.Deg2Rad);

		vitesseXZ += forceXZ*delatTime;
		vitesseXZ = Mathf.Clamp(vitesseXZ,-1*MAXPSEED_STRAFE,MAXPSEED_STRAFE);
		
		if(vitesseXZ != 0)
		{
			vitesseXZ = attenuation(vitesseXZ,ATTENUATION_TRANSLATION*delatTime);
		}

		moveVel.x += vitesseXZ*Mathf.Cos(thisTransform.eulerAngles.y * Mathf.Deg2Rad);
		moveVel.z += -vitesseXZ*Mathf.Sin(thisTransform.eulerAngles.y * Mathf.Deg2Rad);
		
		thisRigidbody.velocity = moveVel;
		
	}
	

	void Update(){
		

		if(Atterissage == 1) 
		{

			if(!thisRigidbody.useGravity){

				Vector3 erot = modelHeli.eulerAngles;
				erot.x = rotateHeliZ(Time.deltaTime);
				erot.z = -1 * rotateHeliY(Time.deltaTime);
				
				modelHeli.eulerAngles = erot;
					
			}
			return;
		}
		
		
		// forceX2 is the yaw acceleration used this frame. The first 20 units of input are a dead
		// zone, and the rest is scaled by (1 - |vitesseX|/49) in the input's direction. Example:
		// full input 139 leaves 119, and at vitesseX 24.5 gives 59.5.
		float forceX2 = forceX;
		int sens = 0;
		bool reset = false;
		
		if(forceX != 0)
		{
			forceX2 = forceX;
			
			if(forceX > 0)
			{
				forceX2 = forceX - ATTENUATION_ROTATION0;
				if(forceX2 < 0)
				{
					forceX2 = 0;
					reset = true; 
				}else{
					
					forceX2 = (-forceX2/MAXPSEED_ROTATION)*vitesseX + forceX2;
				}
				
				
			}else{
				forceX2 = forceX + ATTENUATION_ROTATION0;
				
				if(forceX2 > 0)
				{
					forceX2 = 0;
					reset = true; 
				}else{
					
					forceX2 = (forceX2/MAXPSEED_ROTATION)*vitesseX + forceX2;
				}
			}
			
		}else{
			reset = true;
		}
		
		// With no input, or input inside the dead zone, the yaw rate decays at
		// ATTENUATION_ROTATION in the opposite direction; sens records that direction.
		if(reset){
			if(vitesseX > 0){
				sens = 1;
				forceX2 = -ATTENUATION_ROTATION;
			}else if(vitesseX < 0)
			{
				sens = -1;
				forceX2 = ATTENUATION_ROTATION;
			}
		}
		
		vitesseX += forceX2*Time.deltaTime;
		
		
		thisTransform.Rotate(new Vector3(0,Time.deltaTime*vitesseX,0));
		
		// When input is zero, the decay is stopped at 0 instead of letting the yaw rate change
		// sign.
		if(forceX == 0)
		{
			if(sens==1 && vitesseX < 0){
				vitesseX = 0;
			}else if(sens==-1 && vitesseX > 0){
				vitesseX = 0;
			}
			
		}
		// The roll result sets the model's x angle and the negated pitch result its z angle.
		Vector3 erot2 = modelHeli.eulerAngles;
		erot2.x = rotateHeliZ(Time.deltaTime);
		erot2.z = -1 * rotateHeliY(Time.deltaTime);
		modelHeli.eulerAngles = erot2;
	}


	float goalRotHeliZ;
	float goalRotHeliY;
	float rotHeliZ;
	float rotHeliY;

	bool onceStable = false;
	float countStableX = 0;
	float altitudeStable;
	float initposStableX;
	int sens;
	
	bool onceStableZ = false;
	float countStableZ = 0;
	float altitudeStableZ;
	float initposStableZ;

	/// <summary>
	/// Moves rotHeliZ toward goalRotHeliZ by 1.5*diff*dt, capped at MAX_ACCROTATION_HELIZ*dt.
	/// Example: diff 10 with dt 0.02 gives 0.3, under the cap of 0.4. With a pad, while the craft
	/// is stable and near its goal, the value is replaced by a wobble instead.
	/// </summary>
	private float rotateHeliZ(float delatTime){
		
		
		float diff = Mathf.Abs(goalRotHeliZ - rotHeliZ);
		
		float maxacc = MAX_ACCROTATION_HELIZ * delatTime;
		float acc = diff * delatTime * 60 / 40;
		
		if(acc > maxacc)
		{
			acc = maxacc;
		}

		// Entering the wobble picks a random sign (Random.Range with int bounds returns 0 or 1)
		// and keeps the current angle as its base. The base decays toward 0 at 3 degrees per
		// second, and the wobble offset starts at 0, so there is no jump.
		if(Config.Pad != 0 && isStable && diff < 5 ){
			if(!onceStable){
				onceStable = true;
				countStableX = 0;

				sens = Random.Range(0,2);
				if(sens == 0) sens = -1;

				initposStableX = rotHeliZ;
			}

			if(initposStableX > 0){
				initposStableX -= 0.1f*delatTime*30;
			}
			if(initposStableX < 0){
				initposStableX += 0.1f*delatTime*30;
			}

			countStableX+=delatTime;
			
			
			altitudeStable = 0.62f*(1-Mathf.Cos(countStableX*3.3f)+ (1-Mathf.Cos(countStableX*3.3f*1.4f)));

			rotHeliZ = initposStableX + altitudeStable * sens;

			return rotHeliZ;
		}else{
			if(onceStable){
				onceStable = false;
			}
		}
		
		// Steps toward the goal only while still inside ±MAX_ROTATION_Z.
		if(rotHeliZ < goalRotHeliZ)
		{
			if(rotHeliZ < MAX_ROTATION_Z)
			{
				rotHeliZ+=acc;
			}
			
		}else if(rotHeliZ > goalRotHeliZ){
			
			if(rotHeliZ > -1*MAX_ROTATION_Z)
			{
				rotHeliZ-=acc;
			}
		}
		return rotHeliZ;
	}
	
	/// <summary>
	/// Same scheme as rotateHeliZ, with a smaller wobble (0.4 instead of 0.62). The wobble is also
	/// blocked while the strafe speed is 2 or more.
	/// </summary>
	private float rotateHeliY(float delatTime){
		
		float diff = Mathf.Abs(goalRotHeliY - rotHeliY);
		
		float maxacc = MAX_ACCROTATION_HELIY * delatTime;
		float acc = diff * delatTime* 60 / 40;
		
		if(acc > maxacc)
		{
			acc = maxacc;
		}

		if(Config.Pad != 0 && isStable && diff < 5 && Mathf.Abs(vitesseXZ) < 2){
			if(!onceStableZ){
				onceStableZ = true;
				countStableZ = 0;
				
				sensZ = Random.Range(0,2);
				if(sensZ == 0) sensZ = -1;
				
				initposStableZ = rotHeliY;
			}
			
			if(initposStableZ > 0){
				initposStableZ -= 0.1f*delatTime*30;
			}
			if(initposStableZ < 0){
				initposStableZ += 0.1f*delatTime*30;
			}
			
			countStableZ+=delatTime;
			
			
			altitudeStableZ = 0.4f*(1-Mathf.Cos(countStableZ*2.7f)+ (1-Mathf.Cos(countStableZ*2.7f*1.7f)));
			
			rotHeliY = initposStableZ + altitudeStableZ * sensZ;
			
			return rotHeliY;
		}else{
			if(onceStableZ){
				onceStableZ = false;
			}
		}
		
		if(rotHeliY < goalRotHeliY)
		{
			if(rotHeliY < MAX_ROTATION_Y)
			{
				rotHeliY+=acc;
			}
			
		}else if(rotHeliY > goalRotHeliY){
			
			if(rotHeliY > -1*MAX_ROTATION_Y)
			{
				rotHeliY-=acc;
			}
		}
		return rotHeliY;
	}
	
	/// <summary>
	/// Moves vitesse toward zero by attenuation without crossing it. Example: 0.1 with a step of
	/// 0.116 returns 0, and 0 returns 0.
	/// </summary>
	private float attenuation(float vitesse,float attenuation){
		
		if(vitesse >0){
			float res = vitesse-attenuation;
			if(res <= 0){
				return 0;	
			}
			return res;
		}else{
			float res = vitesse+attenuation;
			if(res >= 0){
				return 0;	
			}
			return res;
		}
	}
	
	
	
	/// <summary>
	/// Scales the input by the axis constant. Example: setForce(2, 0.5) gives forceY = 7.5. Unknown
	/// axis codes are ignored.
	/// </summary>
	public void setForce(int xyz,float force){
		
		if(xyz == 2){
			forceY = force * ACCELERATION_ALTITUDE;
		}
		if(xyz == 1){
			forceX = force * ACCELERATION_ROTATION;
		}
		if(xyz == 3){
			forceZ = force * ACCELERATION_TRANSLATION;
		}
		
		if(xyz == 4){
			forceXZ = force * ACCELERATION_TRANSLATION;
		}
	}
	
	public void setGoalRotZ(float roll){
		
		// A pad maps roll at 22 degrees per unit. Otherwise input under 0.2 is zeroed and 14 per
		// unit is used, and both are then clamped to ±MAX_ROTATION_Z. Example: pad roll 0.8 gives
		// 17.6, clamped to 14.
		if(Config.Pad != 0){
			goalRotHeliZ = roll*22;
		}else{
		
			if(Mathf.Abs(roll) < 0.2f){
				roll = 0;
			}
			goalRotHeliZ = roll*14;
		}
		
		if(goalRotHeliZ > MAX_ROTATION_Z)
		{
			goalRotHeliZ = MAX_ROTATION_Z;
		}else 
			if(goalRotHeliZ < -1*MAX_ROTATION_Z)
		{
			goalRotHeliZ = -1* MAX_ROTATION_Z;
		}
	}
	
	public void setGoalRotY(float pitch){
		goalRotHeliY = pitch*22;
		
		if(goalRotHeliY > MAX_ROTATION_Y)
		{
			goalRotHeliY = MAX_ROTATION_Y;
		}else 
			if(goalRotHeliY < -1*MAX_ROTATION_Y)
		{
			goalRotHeliY = -1* MAX_ROTATION_Y;
		}
	}

	/// <summary>
	/// Clears inputs, speeds and goals and marks the craft as landed. ForceRotation also levels the
	/// model's tilt.
	/// </summary>
	public void Reset(bool ForceRotation)
	{

		forceX = 0;
		forceY = 0;
		forceZ = 0;
		forceXZ = 0;
		
		vitesseX = 0;
		vitesseY = 0;
		vitesseZ = 0;
		vitesseXZ = 0;
		
		isStable = false;
		
		Atterissage = 1;
		
		sensStable = 1;
		goalRotHeliZ = 0;
		goalRotHeliY = 0;

		// Velocity is only written when the body is not kinematic.
		if(!thisRigidbody.isKinematic)
			thisRigidbody.velocity = new Vector3(0,0,0);

		
		if(ForceRotation){
			rotHeliZ = 0;
			rotHeliY = 0;
			Vector3 erot = modelHeli.localEulerAngles;
			erot.z = 0;
			erot.x = 0;
			
			modelHeli.localEulerAngles = erot;
		}
	}
	
	/// <summary>
	/// Clears inputs and tilt goals but keeps the current speeds, so motion decays through
	/// attenuation. It also resets the AudioSource pitch to 1.
	/// </summary>
	public void ResetForce(){

		GetComponent<AudioSource> ().pitch = 1;

		
		forceX = 0;
		forceY = 0;
		forceZ = 0;
		forceXZ = 0;
		
		goalRotHeliZ = 0;
		goalRotHeliY = 0;
	}


}
