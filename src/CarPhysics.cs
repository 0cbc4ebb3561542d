/*
 * Sits on an RCC_CarControllerV3 car and forwards motor, steering and handbrake input to it. Start
 * applies the tyres, smoke colour and saved paint from Config. Update tracks forward speed and
 * runs the drift and wrong-way state, reporting both to a DriftManager. Collisions can end a drift
 * or let traffic react. FailedWater loses the mission and lets the car sink slowly.
 */
using UnityEngine;

public class CarPhysics : MonoBehaviour {

    Rigidbody thisRigidbody;
    private Transform thisTransform;
	public Transform heliSplash;

	RCC_CarControllerV3 RCCController;

	public float Speed;
	public float Speed01;
	
	ManageMission manageMission;

	public TerrainTexture myTerrainTexture;

	public float CarDamage;
	

	//DRIFT
	int sensDrift = -1;
	[Header("DRIFT")]
	float maxspeedDelayDrift = 0.055f;
	float accspeedDelayDrift = 0.1f;

	public int driftPointTotal;

	public bool isDrifting;
	public bool isDriftScoring;
	public float delayDrift;
	public float speedDelayDrift;

	public float driftPoint;
	
	public int driftFactor;

	/// <summary>
	/// A one-second cooldown after a failed drift. While it runs, no new drift can start and
	/// collisions cannot fail another.
	/// </summary>
	public float waitDriftFailed;

	public bool isInCity = true;


	//Wrong Way
	public bool isWrongWay;
	public float timeWrongWay;

	public Vector3 currentNode;

	public DriftManager driftManager;

    // Use this for initialization
    void Awake () {

		// Needs scene objects named "GuiManager" and "Missions"; Awake fails without them.
		driftManager = GameObject.Find("GuiManager").GetComponent<ManageDialog>().CanvasDrift.GetComponent<DriftManager>();
		driftManager.gameObject.SetActive(true);

		myTerrainTexture = new TerrainTexture();
        thisRigidbody = GetComponent<Rigidbody>();
		RCCController = GetComponent<RCC_CarControllerV3>();
        thisTransform = transform;
		manageMission = GameObject.Find("Missions").GetComponent<ManageMission>();

		if (Config.MODE_DRIFT)
		{
			RCCController.antiRollFrontHorizontal /= 1.5f;
			RCCController.antiRollRearHorizontal /= 1.5f;
			RCCController.applyCounterSteering = true;
		}
		else RCCController.useExhaustFlame = false;
		



		speedDelayDrift = maxspeedDelayDrift;


    }
    private void Start()
    {
		RCC_Customization.SetSmokeColor (GetComponent<RCC_CarControllerV3> (), 0, Config.COLORSMOKE);
		RCC_Customization.ChangeWheelsFromRes (GetComponent<RCC_CarControllerV3> (), Config.TIRE);
		SetMainTexture();


    }

public void SetMainTexture()
    {
       CarInfoInGame carInGame = GetComponent<CarInfoInGame>();
    string newpath = Application.persistentDataPath + "/" + carInGame.ID + ".jpg";
        
        if (System.IO.File.Exists(newpath))
        {
            byte[] b = System.IO.File.ReadAllBytes(newpath);
            Texture2D t = new Texture2D(1024, 1024, TextureFormat.RGB24, false);
            t.LoadImage(b);
            t.Compress(false);
            t.Apply();
            carInGame.BodyRenderer.materials[carInGame.matIndex].mainTexture = t;
            if (Config.DEBUG) Debug.Log("Load texture from Disk");
        }
		carInGame.BodyRenderer.materials[carInGame.matIndex].SetTexture("_Cube", (Texture)Resources.Load("renderer/cuberenderer" + Config.RENDERER));
	}

	//motor : force between -1 and 1
	public void InputMotor (float force)
	{
		RCCController.gasInput = force;
		// Negative force becomes brake, so -0.6 gives brake 0.6, while gasInput still receives
		// -0.6.
		RCCController.brakeInput = Mathf.Clamp01(- force);	
	}

	//steering : force between -1 and 1
	public void InputSteer (float force)
	{
		RCCController.steerInput = Mathf.Clamp (force, -1f, 1f);
	}

	//break : force between 0 and 1
	public void InputBreak (float force)
	{
		RCCController.handbrakeInput = force;
	}





    // Update is called once per frame
    void Update () {

		// Signed speed along the car's facing, so reversing is negative. Speed01 reaches 1 at 30.
		Speed = Vector3.Dot(thisRigidbody.velocity, thisTransform.forward);

		//Speed Max
		if (Speed > Config.MaxSpeed && Config.MissionStep == Config.mstepNone)
			Config.MaxSpeed = Speed;

		Speed01 = Mathf.Clamp01(Mathf.Abs(Speed/30f));


		// When FailedWater has switched gravity off, this weak downward acceleration makes the car
		// sink slowly against drag 5.
		if (!thisRigidbody.useGravity)
			thisRigidbody.AddForce(Vector3.down*1f*Time.deltaTime, ForceMode.VelocityChange);



		//DRIFT
		if (isDrifting) {

			// The gauge speed stays between about -0.026 and 0.061. At the top, delayDrift climbs
			// about 2.7 per second; once the player stops drifting, it falls at most about 1.2 per
			// second.
			speedDelayDrift += Time.deltaTime*accspeedDelayDrift*sensDrift;
			speedDelayDrift = Mathf.Clamp(speedDelayDrift, -maxspeedDelayDrift*0.48f, maxspeedDelayDrift*1.1f);

			delayDrift += speedDelayDrift*Time.deltaTime*45;
			driftManager.UpdateWheel(delayDrift);

			isDriftScoring = false;
			// Reaching 0 ends the drift as a success. Scoring happens only at 1 or above, and the
			// gauge is capped at 1.2.
			if (delayDrift <= 0) {
				delayDrift = 0;
				DriftEnd(true);
			}
			else if (delayDrift >= 1f ) {
				isDriftScoring = true;
				if (delayDrift >= 1.2f) {
					delayDrift = 1.2f;
					speedDelayDrift = 0;
				}
			}
			

			if (isDriftScoring && !isWrongWay) {
				// Points accrue at 100 per second times the factor. The factor goes 0 to 1 on the
				// first scoring frame, then to 2 past 200 points, 3 past 1200 and 4 past 3200; at
				// factor 2, going from 200 to 1200 takes 5 seconds.
				driftPoint += Time.deltaTime*driftFactor*100;
				driftManager.UpdatePoint(driftPoint);


				switch (driftFactor)
				{
				case 0: driftFactor++; driftManager.UpdateFactor(driftFactor); break;
				case 1: if (driftPoint >200) { driftFactor++; driftManager.UpdateFactor(driftFactor);} break;
				case 2: if (driftPoint >1200) { driftFactor++; driftManager.UpdateFactor(driftFactor);} break;
				case 3: if (driftPoint >3200) { driftFactor++; driftManager.UpdateFactor(driftFactor);} break;
				}
			}

		}



		if (waitDriftFailed > 0)
			waitDriftFailed -= Time.deltaTime;


		if (Config.MissionStep == Config.mstepInGame) { 
			//Wrong Way

			if (timeWrongWay > 0 || isWrongWay) { 


				// The 1.5-second countdown keeps running below zero once the warning shows. At -3,
				// 4.5 seconds after it began, the car is turned toward the stored node and lifted
				// one unit.
				timeWrongWay -= Time.deltaTime;

				if (timeWrongWay <= 0) { 
					isWrongWay = true;
					driftManager.UpdateWrongWay(true);
				}

				if (timeWrongWay < -3) { 
					transform.LookAt(currentNode);
					transform.position += Vector3.up;
					timeWrongWay = 0;
					isWrongWay = false;
					driftManager.UpdateWrongWay(false);
				}
			}
		}
    }


	void DriftEnd(bool isOK)
	{
		driftManager.UpdatePointEnd(isOK);

		if (!isOK) {
			waitDriftFailed = 1;
		} else {
			// A subscriber to GetDriftPointFunc takes over reporting; without one, the points go
			// to the free-run display.
			driftPointTotal += Mathf.RoundToInt(driftPoint);
			if (GetDriftPointFunc != null)
				GetDriftPointFunc();
			else driftManager.UpdatePointFreeFlight(Mathf.RoundToInt(driftPoint));
		}

		driftPoint = 0;
		delayDrift = 0;
		driftManager.UpdatePoint(0);
		driftFactor = 0;
		driftManager.UpdateFactor(0);
		speedDelayDrift = maxspeedDelayDrift;
		driftManager.canvasWheelAll.SetActive(false);
		isDrifting = false;

	}

	public float GetMaxspeed ()
	{
		return RCCController.maximumBrideSpeed;
	}
	public void SetMaxspeed (float maxs)
	{
		RCCController.maximumBrideSpeed = maxs;
	}
	public float GetRealMaxspeed ()
	{
		return RCCController.maxspeed;
	}
	public void SetRealMaxspeed (float maxs)
	{
		RCCController.maxspeed = maxs;
	}

	//FIN DRIFT
	
	

	public void FailedWater ()
	{
		thisRigidbody.useGravity = false;
		thisRigidbody.drag = 5;
		thisRigidbody.angularDrag = 0.8f;
		// The impulse always pitches the car, and Utils.nbRandomSens sets the factor on the other
		// two axes.
		thisRigidbody.AddRelativeTorque(new Vector3 (30000, 20000*Utils.nbRandomSens(), 20000*Utils.nbRandomSens()), ForceMode.Impulse);
		Instantiate(heliSplash, thisTransform.position, Quaternion.identity);
		Config.failedExplication = "Don't fall in the water !";
		manageMission.LostMission();
	}

	public void ResetPhysics ()
	{
		thisRigidbody.drag = 0.05f;
		thisRigidbody.angularDrag = 0.5f;
		thisRigidbody.useGravity = true;
	}

	public void AddInertie (bool yes)
	{
		if (yes)
			thisRigidbody.drag = 0.2f;
		else thisRigidbody.drag = 0.05f;
	}
	
	public event System.Action GetCarDamageFunc;
    public event System.Action GetDriftPointFunc;
	public void NewCarDamage ()
	{
		if (GetCarDamageFunc != null)
			GetCarDamageFunc();
	}


	Vector3 currentVel;
	Vector3 currentVelAngle;
	public void FixedUpdate()
	{
		// Velocities are cached each physics step so OnCollisionEnter can restore the values from
		// before the hit.
		currentVel = thisRigidbody.velocity;
		currentVelAngle = thisRigidbody.angularVelocity;
	}
	void OnCollisionEnter(Collision check)
	{
		NewCarDamage();
		if (check.gameObject.CompareTag("RigidKine") || check.gameObject.CompareTag("TrafficCar")) {
		
			// Wakes the struck body and gives back this car's pre-hit motion, so hitting traffic
			// or such props does not stop it. The other object needs a rigidbody.
			check.rigidbody.isKinematic = false;
			thisRigidbody.velocity = currentVel;
			thisRigidbody.angularVelocity = currentVelAngle;
		}

		// Runs whether or not a drift is active, so any such hit outside the cooldown also
		// restarts it.
		if (waitDriftFailed <= 0 && !check.gameObject.CompareTag("RigidKine") && !check.gameObject.CompareTag("DriftOK") )
			DriftEnd (false);
		
	}


	//INPUT

	public void UpdateDriftStatus(bool isdrift)
	{
		if (isdrift)
		{
			if (!isDrifting && waitDriftFailed <= 0) {
				isDrifting = true;
				driftManager.canvasWheelAll.SetActive(true);
			}
			sensDrift = 1;
		}
		else sensDrift = -1;
	}

	public void UpdateWrongWay(bool iswrongway, Vector3 node)
	{
		// Starts a countdown only when no warning or countdown is running. Passing false cancels a
		// countdown or clears the warning.
		if (!isWrongWay && iswrongway && timeWrongWay <= 0) {
			timeWrongWay = 1.5f;
			currentNode = node;
		}
		else if (!iswrongway)
		{
			if(timeWrongWay > 0) {
				timeWrongWay = 0;
				isWrongWay = false;
				driftManager.UpdateWrongWay(false);
			}
			else if (isWrongWay)
			{
				isWrongWay = false;
				driftManager.UpdateWrongWay(false);
			}
		}
	}

	public void UpdateCarDamage(float p)
	{
		CarDamage = p;
		driftManager.UpdateCarDamage(CarDamage);
	}

	public void StartRace()
	{
		// Both race calls clear any wrong-way state and reset the total drift score.
		UpdateWrongWay(false, Vector3.zero);
		driftManager.StartRace();
		driftPointTotal = 0;
	}
	public void StopRace()
	{
		UpdateWrongWay(false, Vector3.zero);
		driftManager.StopRace();
		driftPointTotal = 0;
	}




}
