/*
 * Drives a car's two front wheel colliders from the keyboard axes and keeps engine and tyre sounds
 * in step with it. Each frame Update shows speed in MPH, applies throttle and steering, plays the
 * slip sound, derives engine RPM from the front wheels and the current gear ratio, lets ShiftGears
 * pick a gear, then sets engine volume and pitch from speed. Start must run first, because it
 * caches the rigidbody that Update reads.
 */
using System;
using UnityEngine;


[Serializable]
public class CarControl : MonoBehaviour
{
   public AudioSource wheelSlipAudio;
   public AudioSource engineAudio;

   float idlePitch = .7f;
   float startPitch = .85f;
   float lowPitch = 1.17f;
   float medPitch = 1.25f;
   float highPitch = 1.85f;
    
   public WheelCollider FrontLeftWheel;
   public WheelCollider FrontRightWheel;
   public WheelCollider rearWheelCollider;
   public WheelHit CorrespondingGroundHit;
   
   public float lowSpeedSteerAngle;
   public float highSpeedSteerAngle;

   public float[] GearRatio;
   public int CurrentGear;

   public float EngineTorque = 230.0f;
   public float MaxEngineRPM = 3000.0f;
   public float MinEngineRPM = 1000.0f;
   
   float EngineRPM;

   float slideSpeed;
   Vector3 myRight;
   Vector3 velo;
   Vector3 flatVelo;

   Transform myTransform;
   Rigidbody myRigidbody;

   public float centerOfMassZ = .25f;
   public float centerOfMassY = -.75f;



	float carSpeed;

	public bool pcControlInput = true;
	public bool mobileControlInput;

	public GUIText mphDisplay;


	public virtual void Start ()
	{ 
		// Moves the centre of mass away from Unity's computed one in local space; the defaults put
		// it 0.75 lower and 0.25 forward, which makes the car harder to roll.
		GetComponent<Rigidbody>().centerOfMass = GetComponent<Rigidbody>().centerOfMass+new Vector3(0,centerOfMassY,centerOfMassZ); 
		myTransform = transform;
		myRigidbody = GetComponent<Rigidbody>();

		engineAudio.playOnAwake = true;
		engineAudio.loop = true;
		engineAudio.rolloffMode = AudioRolloffMode.Linear;
		engineAudio.minDistance = 150;	
   }

   public virtual void FindControlObjects ()
   {
   }
   
	public virtual void SetPlatform ()
	{

		if (Application.platform == RuntimePlatform.WindowsPlayer)
		{

		}
		else if (Application.platform == RuntimePlatform.WindowsEditor)
		{

		}
		else if (Application.platform == RuntimePlatform.Android)
		{

		}
		else if (Application.platform == RuntimePlatform.IPhonePlayer)
		{

		}
	}

	public virtual void UpdateControlInput ()
	{
		
		if (pcControlInput) 
		{

			// Torque is divided by the current gear's ratio, so lower gears with higher ratios
			// give less torque. With EngineTorque 230, ratio 4 and full throttle, each wheel gets
			// 57.5. CurrentGear must index GearRatio.
			FrontLeftWheel.motorTorque = EngineTorque/GearRatio[CurrentGear] * Input.GetAxis("Vertical");
			FrontRightWheel.motorTorque = EngineTorque/GearRatio[CurrentGear] * Input.GetAxis("Vertical");

			// carSpeed still holds last frame's speed here, because Update sets it only after this
			// call.
			if (carSpeed < 12)
			{
				FrontLeftWheel.steerAngle = lowSpeedSteerAngle * Input.GetAxis("Horizontal");
				FrontRightWheel.steerAngle = lowSpeedSteerAngle * Input.GetAxis("Horizontal");
			} else
			{
				FrontLeftWheel.steerAngle = highSpeedSteerAngle * Input.GetAxis("Horizontal");
				FrontRightWheel.steerAngle = highSpeedSteerAngle * Input.GetAxis("Horizontal");
			}
		}
	}

	public virtual void UpdateWheelSound ()
	{
		// Only the rear wheel's contact is read. Its slip is made positive, so 0.8 or more starts
		// the sound, 0.75 or less stops it, and a value in between leaves the sound as it was.
		rearWheelCollider.GetGroundHit(out CorrespondingGroundHit);
		slideSpeed = Mathf.Abs(CorrespondingGroundHit.sidewaysSlip);

		if(wheelSlipAudio != null)
		{
			if (slideSpeed >= .8f && !wheelSlipAudio.isPlaying)
			{
				wheelSlipAudio.volume = .25f;
				wheelSlipAudio.Play();
			}

			if (slideSpeed <= -.8f && !wheelSlipAudio.isPlaying)
			{
				wheelSlipAudio.volume = .25f;
				wheelSlipAudio.Play();
			}
			else if (slideSpeed <= .75f && slideSpeed > -.8f)
			{
				wheelSlipAudio.volume = 0;
				wheelSlipAudio.Stop();
			}
		}



	}

	public virtual void Update ()
	{

		if (mphDisplay != null)
		{
			// 2.237 converts metres per second to miles per hour.
			float speedMPH = myRigidbody.velocity.magnitude * 2.237f;
			
			mphDisplay.text = speedMPH.ToString("F0") + " MPH";
		}






		UpdateControlInput ();
		UpdateWheelSound ();

		carSpeed = myRigidbody.velocity.magnitude;

		//Engine RPM - Updated
		EngineRPM  = (FrontLeftWheel.rpm + FrontRightWheel.rpm) / 2 * GearRatio[CurrentGear];
		
		
		// For example, wheels at 500 and 600 rpm with ratio 4 give 2200 engine RPM.
		ShiftGears ();

		if (engineAudio != null)
		{
			// Lerp clamps carSpeed × 0.1 to 1, so volume reaches its 0.55 ceiling at a speed of
			// 10. At speed 5 the first pitch band gives 0.9.
			engineAudio.volume = Mathf.Lerp(.3f, .55f, carSpeed *.1f);
			
			if(carSpeed < 12)
				engineAudio.pitch = Mathf.Lerp(.4f, 1.4f, carSpeed*.1f);
			
			if(carSpeed > 12 && carSpeed < 19)
			{
				engineAudio.pitch = .5f;
				engineAudio.pitch = Mathf.Lerp(.4f, 1.5f, (carSpeed/2)*.1f);
			}
			
			if(carSpeed > 19 && carSpeed < 25)
			{
				engineAudio.pitch = .5f;
				engineAudio.pitch = Mathf.Lerp(.5f, 1.45f, (carSpeed/3)*.1f);
			}
			
			if(carSpeed > 25 && carSpeed < 40)
			{
				engineAudio.pitch = .4f;
				engineAudio.pitch = Mathf.Lerp(.5f, 1.3f, (carSpeed/4)*.1f);
			}

		}
	

	}


    public virtual void FixedUpdate ()
	{
		myRight = myTransform.right;

		velo = myRigidbody.velocity;
		flatVelo = new Vector3(velo.x, 0, velo.z);
	}
	


    public virtual void ShiftGears ()
	{
		int AppropriateGear = CurrentGear;
		
		if ( EngineRPM >= MaxEngineRPM ) {

			// Takes the first gear from index 0 whose ratio keeps the front-left wheel's rpm under
			// the limit. With ratios {4.3, 2.5, 1.6} and 800 rpm, 3440 is too high and 2000 fits,
			// so gear 1 is chosen. If no gear fits, the gear is kept.
			for ( int i = 0; i < GearRatio.Length; i ++ ) {
				if ( FrontLeftWheel.rpm * GearRatio[i] < MaxEngineRPM ) {
					AppropriateGear = i;
					break;
				}
			}
			
			CurrentGear = AppropriateGear;
		}
		
		if ( EngineRPM <= MinEngineRPM ) {

			AppropriateGear = CurrentGear;
			
			// Scans from the last index and takes the highest gear that keeps the front-left rpm
			// above the minimum. If none qualifies, the gear is kept.
			for ( int j = GearRatio.Length-1; j >= 0; j -- ) {
				if ( FrontLeftWheel.rpm * GearRatio[j] > MinEngineRPM ) {
					AppropriateGear = j;
					break;
				}
			}
			
			CurrentGear = AppropriateGear;
		}    
	}

}
