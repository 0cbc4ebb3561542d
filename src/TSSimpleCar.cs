/*
 * Runs one traffic car in two modes. One is a kinematic imposter that is moved by hand each fixed
 * step. The other is a real Rigidbody driven through WheelColliders. TSTrafficAI sends steering,
 * brake and throttle through OnAIUpdate, and its range callbacks call MakeItReal to swap the
 * visible object, hand over the speed and toggle kinematics. FixedUpdate runs UpdateCar, which
 * either moves the imposter or tunes the real body's drag, and then sets engine pitch from
 * mySpeed. A hard player collision calls GoingCrash, which forces full physics and makes
 * OnAIUpdate apply full brakes from then on.
 */
using UnityEngine;

public class TSSimpleCar : MonoBehaviour
{
	[Header("GENERAL")]
    public bool superSimplePhysics;
    public GameObject RealCar;				// Real vehicle (With MonoBehaviour and physics )
    public GameObject ImposterCar;			// Imposter vehicle (simplified, without physics)
    public float mySpeed;					// speed of the vehicle, in m/s (don't touch this)
    private bool upSideDown;				// Is vehicle upside-down
    public bool carCanCrash;
    public bool isBreaking;

    [Header("IMPOSTER")]
    public float vitesseXZ_imposter;		// speed of the Imposter, in XZ direction
    public float goalVitesseXZ_imposter;	// speed objective, in XZ direction
    public float accXZ_imposter = 0.1f;		// acceleration/deceleration in XZ direction for Imposter
    public float turnSpeed_imposter = 3f;	// Turn speed for Imposter
    public int CurrentGear;					// current Gear for car sound (synthetic simulation only)
    public float EngineRPM;					// current engineRPM for car sound (synthetic simulation only)
    public float RPM;						// current WheelRPM for car sound (synthetic simulation only)
	
    public WheelCollider[] FrontWheels = new WheelCollider[0];	// Front wheels of the vehicle
    public WheelCollider[] BackWheels = new WheelCollider[0];	// Back wheels of the vehicle
    public float MaxSpeed = 13f;		// Max Forward Speed (real vehicle)
    public float currentMaxSpeed = 13f;	// (current Max Forward Speed, real vehicle, not for Player)
	[Header("REAL")]
    public float EngineTorque = 600f;	// Max Engine Torque
    public float maxAcceleration = 5f;	// Max Acceleration
    public float brakeTorque = 400f;	// Max Brake Torque

	[Header("SOUND")]
	public float[] GearRatio = new float[] {3.5f, 2.5f, 2f, 1.5f, 1f};		// Gear ratio for the synthetic sound
    public float MaxEngineRPM = 3000f;			// Max engine RPM for the synthetic sound
    public float MinEngineRPM = 1000f;			// Min engine RPM for the synthetic sound
	
	[Header("CRASH")]
    public bool crashed;					// Is this vehicle crashed?
    public float minSpdForCrash = 10f;		// Minimum collision speed with the Player to crash this vehicle
    public ParticleSystem crashedSmokes;	// Smokes from the vehicle

	[Header("DIVERS")]
    public Transform CoM;					// Center of Mass of the vehicle (for physics simulation)
    private Rigidbody body;					// RigidBody component of the vehicle (for physics simulation)

    /// <summary>
    /// Ground raycast mask: layers 9, 13, 14 and 15.
    /// </summary>
    int layerMask = (1 << 9) | (1 << 13) | (1 << 14) | (1 << 15);

    private float steering;
    private Transform myTransform;
    private TSTrafficAI trafficAI;
    private TSNavigation trafficNav;
    private float lastSpeed;
    private float myAccel;
    private AudioSource audioSource;
    private Vector3 currentSpeed_imposter;
    private RaycastHit groundHit;
    private float groundDistance;
    private float countRefreshTime;
    private float RefreshTime = 0.15f;

    void Awake()
	{
		// Scaled once here (Awake runs once per instance, so re-enabling never rescales): the
		// default 0.1 becomes 5 m/s per second and the turn 3 becomes 150 degrees per second at
		// full steering.
		accXZ_imposter = accXZ_imposter * 50;
		turnSpeed_imposter = turnSpeed_imposter * 50;
		
		myTransform = transform;
		body = GetComponent<Rigidbody> ();
        trafficAI = GetComponent<TSTrafficAI> ();
		trafficNav = GetComponent<TSNavigation> ();
		
		audioSource = GetComponent<AudioSource>();
    }

	void Start()
	{
        trafficAI.OnUpdateAI += OnAIUpdate;
		trafficAI.UpdateCarSpeed += UpdateCarSpeed;
		
		trafficAI.OnTurnLeft += OnTurnLeft;
        trafficAI.OnTurnRight += OnTurnRight;
		
		trafficAI.OnCloserRange = OnCloserRange;
		trafficAI.OnFarRange = OnFarRange;
    }
	
	void OnEnable()
	{
		// Every activation starts as an imposter; the speed copied from the body here is replaced
		// by half the cap a few lines below.
		MakeItReal(false);
		if(CoM != null)
			body.centerOfMass = new Vector3(CoM.localPosition.x * transform.localScale.x, CoM.localPosition.y * transform.localScale.y, CoM.localPosition.z * transform.localScale.z);
		crashed = false;
        CurrentGear = 0;
		crashedSmokes.EnableEmission (false); crashedSmokes.gameObject.SetActive (false);
		UpdateMaxSpeed ();
		vitesseXZ_imposter = currentMaxSpeed/2;

        // Staggers ground raycasts by ID: ID 3 starts at 0.195, so the first ray fires at once and
        // the remainder shifts its phase within the 0.15 s cycle.
        countRefreshTime = (trafficAI.ID * RefreshTime / 10) + RefreshTime;
	}
	
	void UpdateMaxSpeed()
	{
		// A navigation limit above 500 raises the cap by 53%, e.g. MaxSpeed 13 gives 19.89 m/s;
		// otherwise the cap is MaxSpeed itself.
		if(trafficNav.currentMaxSpeed > 500)
			currentMaxSpeed = MaxSpeed * 1.53f;
		else
			currentMaxSpeed = MaxSpeed;
	}

    void FixedUpdate()
    {
        UpdateCar (Time.fixedDeltaTime);
    }

    void UpdateCar(float deltaTime)
	{
		// The imposter path runs only when upright, not crashed and in imposter mode; every other
		// case reads the Rigidbody.
		if(!crashed && superSimplePhysics && !upSideDown)
		{
            // super simple physics
            myTransform.Rotate(new Vector3(0, turnSpeed_imposter * deltaTime * steering, 0));
			
			if(isBreaking)
				goalVitesseXZ_imposter = 0;
			else
				goalVitesseXZ_imposter = currentMaxSpeed * Mathf.Clamp(1-Mathf.Abs(steering * 2), 0.2f, 1);
			
			if(vitesseXZ_imposter < goalVitesseXZ_imposter)
			{
				vitesseXZ_imposter += accXZ_imposter * deltaTime;
				if(vitesseXZ_imposter > goalVitesseXZ_imposter)
					vitesseXZ_imposter = goalVitesseXZ_imposter;
			}
			else if(vitesseXZ_imposter > goalVitesseXZ_imposter)
			{
				// Slowing down uses twice the acceleration rate, and both branches stop exactly at
				// the goal.
				vitesseXZ_imposter -= accXZ_imposter * deltaTime * 2;
				if(vitesseXZ_imposter < goalVitesseXZ_imposter)
					vitesseXZ_imposter = goalVitesseXZ_imposter;
			}
			
			vitesseXZ_imposter = Mathf.Clamp(vitesseXZ_imposter, 0, currentMaxSpeed);
			
			countRefreshTime += Time.deltaTime;
			if(countRefreshTime >= RefreshTime)
			{
				countRefreshTime -= RefreshTime;
				// The ray starts 1 unit above the car along its up axis and reaches 5 units; a
				// miss is treated as distance 5.
				if(Physics.Raycast(myTransform.position + myTransform.up, -myTransform.up, out groundHit, 5, layerMask))
                    groundDistance = groundHit.distance;
				else
					groundDistance = 5;
			}
			
			// Heading comes from the yaw alone, with sine on x and cosine on z, so yaw 0 moves
			// along +Z.
			currentSpeed_imposter.x = vitesseXZ_imposter * CosSinFast.Sine(myTransform.eulerAngles.y * Mathf.Deg2Rad);
			currentSpeed_imposter.z = vitesseXZ_imposter * CosSinFast.Cose(myTransform.eulerAngles.y * Mathf.Deg2Rad);

            // Keeps the ray distance at 1, which puts the pivot on the ground: distance 1.2 gives
            // -2 m/s vertically, and a miss (5) gives a -40 m/s fall.
            float ySpeed = groundDistance - 1;
			
			currentSpeed_imposter.y = -ySpeed * 10;
			myTransform.position = myTransform.position + currentSpeed_imposter * deltaTime;
			
			// Tilts the up axis toward the last hit normal, blending at a rate of 4 per second.
			Quaternion targetRotation = Quaternion.FromToRotation(myTransform.up, groundHit.normal) * myTransform.rotation;
	
            myTransform.rotation = Quaternion.Lerp(transform.rotation, targetRotation, deltaTime * 4);
			
			mySpeed = vitesseXZ_imposter;
			lastSpeed = mySpeed;
		}
		else
		{
			mySpeed = body.velocity.magnitude;
			
			// Acceleration is speed change per step; while it exceeds maxAcceleration, drag rises
			// by 5 per second, otherwise it falls by the same rate once above 0.1.
			myAccel = (mySpeed - lastSpeed) / deltaTime;
			
			if( myAccel > maxAcceleration)
			{
				body.drag = body.drag + (5 * deltaTime);
			}
			else if( body.drag > 0.1f)
			{
				body.drag = body.drag - (5 * deltaTime);
			}
			
			// Drag never drops below speed/125, e.g. 0.2 at 25 m/s.
			if(body.drag < (mySpeed / 125))
			{
				body.drag = (mySpeed / 125);
			}
			
			lastSpeed = mySpeed;
		}

        if (audioSource.enabled)
        {
            // Pitch is 0.75 at rest and 1.75 at MaxSpeed, and it reaches the cap of 2 at 1.25
            // times MaxSpeed.
            audioSource.pitch = Mathf.Abs(mySpeed / MaxSpeed) + 0.75f;
            if (audioSource.pitch > 2)
                audioSource.pitch = 2;
        }
    }

    void OnTurnRight(bool isTurning)
    {
    }

    void OnTurnLeft(bool isTurning)
    { 
    }
    /// <summary>
    /// traffic AI will call this function to update the steering, brake and throttle values
    /// </summary>
    public void OnAIUpdate(float steering, float brake, float throttle, bool isUpSideDown, float deltaTime)
    {
		UpdateMaxSpeed();
		
		upSideDown = isUpSideDown;
		
        this.steering = steering;
        // Maps steering in [-1, 1] to a wheel angle of up to 45 degrees.
        float lerpSteering = 45 * Mathf.Clamp(steering, -1, 1);

        float brake_torque = brakeTorque * brake;
        float engine_torque = EngineTorque * throttle;
		// Negative throttle gives no reverse torque.
		if(engine_torque < 0)
			engine_torque = 0;

        // A crashed car gets full brake torque with no steering or drive to the wheels.
        if(crashed)
        {
            lerpSteering = 0;
            brake_torque = brakeTorque * 1;
            engine_torque = 0;
            throttle = 0;
            steering = 0;
        }
		
		if(!superSimplePhysics)
		{
			for (int i = 0; i < FrontWheels.Length; i++)
			{
				FrontWheels[i].steerAngle = lerpSteering;
				FrontWheels[i].brakeTorque = brake_torque;
			}

			for (int i = 0; i < BackWheels.Length; i++)
			{
				// Drive torque is cut once speed reaches the current cap.
				if (mySpeed < currentMaxSpeed)
					BackWheels[i].motorTorque = engine_torque;
				else
					BackWheels[i].motorTorque = 0;
				
				BackWheels[i].brakeTorque = brake_torque;
			}
		}
		
		// isBreaking is what sets the imposter's goal speed to zero.
		if(brake > 0)
			isBreaking = true;
		else
			isBreaking = false;
    }

    void OnCloserRange()
	{
		// Switches only when the mode actually changes, so repeated callbacks do not redo the
		// speed handover.
		if(!superSimplePhysics)
			return;
		
		MakeItReal(true);
	}

    void OnFarRange()
	{
		if(superSimplePhysics)
			return;
		
		MakeItReal(false);
	}
	
	void MakeItReal(bool yes)
	{
		RealCar.SetActive(yes);
		ImposterCar.SetActive(!yes);
		// Going real keeps the imposter velocity, including its vertical ground-following part,
		// once the body is no longer kinematic; going imposter keeps only its magnitude, because
		// heading then comes from the transform.
		if(yes)
		{
			body.isKinematic = false;
			body.velocity = currentSpeed_imposter;
		}
		else
			vitesseXZ_imposter = body.velocity.magnitude;
		
		superSimplePhysics = !yes;
		
		// The imposter is kinematic so that its direct transform moves are not fought by the
		// physics engine.
		body.isKinematic = !yes;
	}

	public void UpdateCarSpeed(out float carSpeed)
    {
		// Reports speed divided by 1.5 to the AI: 15 m/s reads as 10.
		carSpeed = mySpeed / 1.5f;
    }

    // Triggered to crash this vehicle when the player collides with it hard enough
    void OnCollisionEnter(Collision col)
    {
        if (col.gameObject.CompareTag("Player") && carCanCrash)
        {
            // Only a relative speed above minSpdForCrash (default 10) crashes the car.
            if (col.relativeVelocity.magnitude > minSpdForCrash)
            {
                GoingCrash();
				// A crashed imposter becomes a real body so that physics can push it.
				if(superSimplePhysics)
					MakeItReal(true);
            }
        }
    }

    void GoingCrash()
    {
        // The guard makes repeated hits do nothing after the first crash.
        if (crashed)
            return;

        audioSource.Stop();
        crashed = true;
        trafficAI.crashed = true;
        crashedSmokes.gameObject.SetActive (true);
        crashedSmokes.EnableEmission (true);
        crashedSmokes.GetComponent<AudioSource>().Play();
		// Notifies Config.mDemolitionCar only when one is set.
		if(Config.mDemolitionCar)
			Config.mDemolitionCar.CarDestroyed();
    }
}
