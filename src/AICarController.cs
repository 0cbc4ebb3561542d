/*
 * Drives an AI car each frame by turning a target point into steer, gas and brake values and
 * handing them to the SimpleCarPhysic on the same object. The target is either a jittered position
 * beside the current waypoint, advanced lap by lap, or a point just ahead of the chased transform.
 * Update runs Navigation, then FixedRaycasts, then FeedRCC, then Resetting, so the ray steering
 * that Navigation mixes in comes from the previous frame. Speed caps, brake-zone triggers, timed
 * forced braking and reversing when stuck all change these values, and mission controllers found
 * in the parents react to contact with the player.
 */
using UnityEngine;
using System.Linq;

public class AICarController : MonoBehaviour
{
	/// <summary>
	/// FollowWaypoints drives toward jittered waypoints lap by lap; ChasePlayer drives toward
	/// targetChase.
	/// </summary>
	public enum AIType { FollowWaypoints,ChasePlayer }

    [Header ("CONFIG")]
	public AIType _AIType = AIType.FollowWaypoints;
    public RCC_AIWaypointsContainer waypointsContainer;
	/// <summary>
	/// Index into waypointsContainer.waypoints; after the last waypoint on the final lap it is left
	/// equal to the waypoint count.
	/// </summary>
	public int currentWaypoint;

	public Transform targetChase;

	/// <summary>
	/// Seconds Update waits, after applying the speed cap, before any steering logic runs; zero
	/// skips the wait.
	/// </summary>
	public float waitBegin;

	public GameObject Gyrophare;

	public bool canTroughObject;

	public bool WaitIfPlayerTooFar;

	/// <summary>
	/// Colliders whose layer is switched when the car turns transparent or back.
	/// </summary>
	public GameObject[] allCollider;

	/// <summary>
	/// Seconds of chasing spent aiming straight ahead of the car's own nose before heading for
	/// targetChase.
	/// </summary>
	public float BeginForward;
	[Header ("WAYPOINT")]
	public int lap = 0;

	public bool ignoreWaypointNow = false;

	/// <summary>
	/// Width of the sideways jitter applied to each waypoint when it becomes the current
	/// checkpoint.
	/// </summary>
	public int OffsetCheckpointPos;
	public Vector3 currentCheckpointPos;
    [Header ("REALTIME")]
    public float Speed;
	public bool IsCrashed;

	public bool IsFinnished;

	public bool IsGiveUp;

	public bool IsTransparent;
	private float steerInput;
	private float gasInput;
	private float brakeInput;


    [Header ("CRASH")]
    public bool carCanCrash;
    public ParticleSystem crashedSmokes;

    public LayerMask obstacleLayers = -1;
	
	public int wideRayLength = 20;
	public int tightRayLength = 20;
	public int sideRayLength = 3;
	
	private float rayInput;
	private bool raycasting;


	
	/// <summary>
	/// Base speed cap in km/h; giving up multiplies it by 0.6 for good, and currentMaxSpeed is
	/// always set as a fraction or multiple of it.
	/// </summary>
	public float originalMaxSpeed = 100f;

	public int nbLap = 1;

	/// <summary>
	/// Rate per second at which applied steering swings back to zero when the wanted direction
	/// flips sign.
	/// </summary>
	public float SteerATT = 1.5f;

	/// <summary>
	/// Rate per second at which applied steering grows toward a larger wanted value; at 0.3, going
	/// from 0 to full lock takes about 3.3 seconds.
	/// </summary>
	public float SteerACC = 0.3f;


	public bool CrashIfStoped = true;

	public bool AvoidObject = true;

	/// <summary>
	/// Seconds of chasing before the car gives up; counted down in Navigation.
	/// </summary>
	public float TimeBeforeGiveUp = 120f;

	/// <summary>
	/// Distance, measured in the car's local space, at which the current checkpoint counts as
	/// passed.
	/// </summary>
	public int nextWaypointPassRadius = 40;

	public float currentMaxSpeed = 100f;

	public float minSpdForCrash = 10f;
	
	private float resetTime = 0f;
	 float steerWhenFinish = 1.0f;
	private Rigidbody rigid;
	
	/// <summary>
	/// Target speed in km/h taken from the brake zone the car is inside; zero outside.
	/// </summary>
	private float maximumSpeedInBrakeZone;
	
	/// <summary>
	/// currentMaxSpeed converted to m/s, the velocity length the speed cap clamps to; it has to be
	/// recomputed whenever currentMaxSpeed changes.
	/// </summary>
	private float maximumSpeedDiv36;
	
	private bool inBrakeZone;

	public Param2Point myParam2Point;
	
	private SimpleCarPhysic carController;

	/// <summary>
	/// Seconds spent below 1 km/h; above 9 the car crashes.
	/// </summary>
	private float countArreter;

	private float countBegin;

	/// <summary>
	/// Set only for a shake-off mission in Start; non-null turns on shake-off collision handling.
	/// </summary>
	private ShakeoffMain myShakeMain;

	/// <summary>
	/// Set only for an arrest mission in Start; non-null turns on arrest collision handling.
	/// </summary>
	private ArrestMain myArrestMain;

    private Transform myPlayer;

    /// <summary>
    /// Seconds of forced braking left, consumed by FeedRCC.
    /// </summary>
    private float ForceBrake = 0f;

    /// <summary>
    /// Forced-brake duration applied while touching the player in a shake-off mission, rolled again
    /// on each new contact.
    /// </summary>
    private float ForceBrakeDelay = 0f;

    void Awake()
	{

		myParam2Point = new Param2Point ();
        carController = GetComponent<SimpleCarPhysic>();
        rigid = GetComponent<Rigidbody>();

		IsFinnished = false;
		IsCrashed = false;

		
		// Emission is switched on now, but the smoke object stays hidden until GoingCrash shows
		// it.
		crashedSmokes.EnableEmission(true);

		crashedSmokes.gameObject.SetActive(false);

		// With no chase target assigned, the player from Config is chased.
		if (!targetChase) {
		
			targetChase = Config.MyPlayer.transform;
		
		}

		steerWhenFinish = Utils.nbRandomSens ();
		currentMaxSpeed = originalMaxSpeed;
		// Keeps the m/s cap in step with the km/h cap: 100 km/h gives about 27.8 m/s.
		maximumSpeedDiv36 = currentMaxSpeed / 3.6f;

		myPlayer = Config.MyPlayer.transform;

    }


	void Start()
	{
		// Only the controller matching the current mission type is looked up, so at most one of
		// the two is set.
		if (Config.currentMISSION.Type == Config.typeShakeOff) {
		
			myShakeMain = GetComponentInParent<ShakeoffMain> ();
		
		} else if (Config.currentMISSION.Type == Config.typeArrest) {
		
			myArrestMain = GetComponentInParent<ArrestMain> ();
		
		}

		if (_AIType == AIType.FollowWaypoints)
		{
		
			// The first checkpoint is the waypoint shifted along its right axis by a random amount
			// from Utils.nbRandom, with half of OffsetCheckpointPos subtracted so the shift is
			// measured from the waypoint's centre.
			currentCheckpointPos = waypointsContainer.waypoints[currentWaypoint].position + waypointsContainer.waypoints[currentWaypoint].right * ((Utils.nbRandom(OffsetCheckpointPos * 10)/10f) - OffsetCheckpointPos /2f);
		
		}

		

	}

    void Update()
    {
		// Outside play and the win step the car coasts with a slight steer, full brake and no gas,
		// sent straight to the physics component.
		if (Config.Step != Config.stepInGame && Config.Step != Config.stepWinMission) {
		
			steerInput = steerWhenFinish * 0.05f;
			brakeInput = 1f;
			gasInput = 0f;
			FeedRCC ();
			return;

		}

        // Converts m/s to km/h; over the cap, the velocity keeps its direction but its length is
        // set to maximumSpeedDiv36.
        Speed = rigid.velocity.magnitude * 3.6f;

        // Speed limit.
        if (Speed > currentMaxSpeed)
            rigid.velocity = rigid.velocity.normalized * maximumSpeedDiv36;

		// Start delay: countBegin is clamped to exactly waitBegin once it passes it, which makes
		// the inequality false and ends the wait for good; until then nothing below runs.
		if (waitBegin != 0 && countBegin != waitBegin) {
		
			countBegin += Time.deltaTime;
			if (countBegin > waitBegin) {
			
				countBegin = waitBegin;
			
			}

			return;
		
		}

		// A car that stays below 1 km/h for more than 9 seconds in a row is crashed, unless
		// finished or CrashIfStoped is off; any faster frame resets the count.
		if (Speed < 1f  && !IsFinnished && CrashIfStoped) {
			
			countArreter += Time.deltaTime;

			if (countArreter > 9f) {
			
				GoingCrash ();
			
			}
		
		
		} else
			countArreter = 0f;

		Navigation();

		// Rays are skipped while transparent, so a car passing through objects does not steer
		// around them; rayInput was zeroed when transparency began.
		if (!IsTransparent && AvoidObject){
			
			FixedRaycasts();

		}
		
		FeedRCC();

		Resetting();

    }

    private void Navigation()
    {
        carController.speed = Speed;

		// Crashed or finished cars coast to a stop with extra drag, a small steer and full brake;
		// no target or waypoint is processed.
		if (IsCrashed || IsFinnished) {

			rigid.drag = 0.3f;
			steerInput = steerWhenFinish * 0.02f;
			brakeInput = 1f;
			gasInput = 0f;
			return;

		}
			



		if (_AIType == AIType.FollowWaypoints)
		{
		
			myParam2Point.calculParam(transform.position, currentCheckpointPos,transform.eulerAngles.y);

			// Past 90 units from the player the cap is halved once, e.g. 100 to 50 km/h; the
			// equality check stops it halving again each frame. Back within 90 the original cap is
			// restored.
			if (WaitIfPlayerTooFar) {

			

				float distanceFromPlayer = Utils.DistanceFast(myPlayer.position,transform.position);

				if (distanceFromPlayer > 90) {
				
				
					if (currentMaxSpeed == originalMaxSpeed) {
					
						currentMaxSpeed = originalMaxSpeed * 0.5f;
						
						maximumSpeedDiv36 = currentMaxSpeed / 3.6f;
					
					}
				
				
				} else {
				
				
					if (currentMaxSpeed != originalMaxSpeed) {
					
					
						currentMaxSpeed = originalMaxSpeed;
					
						maximumSpeedDiv36 = currentMaxSpeed / 3.6f;
					
					}
				
				}

			}

		
		} else {

			if (BeginForward > 0) {
			
				BeginForward -= Time.deltaTime;
			
				// Aims 10 units ahead along the car's own facing, so it drives straight while
				// BeginForward counts down.
				myParam2Point.calculParam(transform.position, transform.position + transform.forward * 10f,transform.eulerAngles.y);
			
				
			
			} else {
				// Aims 3 units ahead of the target along the target's forward axis.
				myParam2Point.calculParam(transform.position, targetChase.position + (targetChase.forward * 3),transform.eulerAngles.y);
			
			}

			if (canTroughObject) {
			
				// Beyond 70 units, unless already transparent or given up, the car turns
				// transparent: cap raised 1.5 times, forward gear forced, stuck timer and ray
				// steering cleared, snapped to face the target and colliders moved to layer 16.
				// Inside 70 it returns to layer 8 and the original cap; at exactly 70 neither
				// branch runs.
				if (myParam2Point.distanceXZ > 70 && !IsTransparent && !IsGiveUp) {
				
					IsTransparent = true;
				
				
					currentMaxSpeed = originalMaxSpeed * 1.5f;
					
					maximumSpeedDiv36 = currentMaxSpeed / 3.6f;
				
			
				carController.direction = 1f;
				resetTime = 0f;
				rayInput = 0f;
				ignoreWaypointNow = false;
				transform.LookAt(targetChase.position);

				foreach(GameObject col in allCollider){
						
					col.layer = 16;

				}
				
				} else if (myParam2Point.distanceXZ < 70 && IsTransparent) {
				
					IsTransparent = false;
				
				
					currentMaxSpeed = originalMaxSpeed;
					
					maximumSpeedDiv36 = currentMaxSpeed / 3.6f;
					foreach(GameObject col in allCollider){
						
						col.layer = 8;

					}
				
				}
			
			}

			if (!IsGiveUp) {
			
				// After TimeBeforeGiveUp seconds the car gives up once: originalMaxSpeed drops to
				// 60 percent, e.g. 100 to 60, and transparency can no longer start.
				TimeBeforeGiveUp -= Time.deltaTime;

				if (TimeBeforeGiveUp < 0) {
				
					IsGiveUp = true;

					originalMaxSpeed *= 0.6f;
					currentMaxSpeed = originalMaxSpeed;

					maximumSpeedDiv36 = currentMaxSpeed / 3.6f;
				
				}
			
			}

			// Sharp angles near the target force 0.2 s of braking, and steering at over 120 km/h
			// close in forces 0.5 s; FeedRCC applies it only while steering is nearly straight.
			if (Speed > 20 && myParam2Point.distanceXZ < 20 && Mathf.Abs (myParam2Point.angleXZ) > 25) {
			
				ForceBrake = 0.2f;
			
			}

			if (Speed > 120 && rayInput == 0 && myParam2Point.distanceXZ < 30 && Mathf.Abs(steerInput) > 0.06f ) {
			
				ForceBrake = 0.5f;
			
			}
			
		}
				
						
		// Target angle mapped to steering: 27.5 degrees gives 0.5, and 55 or more gives full lock.
		float FinalAngle = Mathf.Clamp(myParam2Point.angleXZ / 55f, -1f, 1f);

		if (carController.direction == 1) {
			// When FixedRaycasts has set ignoreWaypointNow, only the ray steer is used; reversing
			// negates the sum so the wheels turn the other way.
			if (!ignoreWaypointNow) {
                    steerInput = Mathf.Clamp(FinalAngle + rayInput, -1f, 1f);
				} 
				else {
				
					steerInput = Mathf.Clamp(rayInput, -1f, 1f);
				
				}
		} else {
			steerInput = Mathf.Clamp(-FinalAngle - rayInput, -1f, 1f);
		}

		// Outside brake zones, cornering at 25 km/h or more brakes in step with steering, e.g.
		// steer 0.5 gives 0.325. Inside a zone braking grows with the excess over the zone speed:
		// target 50 at 75 km/h gives 0.5, and at or under target gives 0.
		if (!inBrakeZone)
		{
		
			if (Speed >= 25f && Mathf.Abs (steerInput) > 0.3f){
			
				brakeInput = Mathf.Lerp(0f, 0.65f, Mathf.Abs(steerInput));
			}
			else
			{
			
				brakeInput = 0f;
			
			}
		
		
		}else
			brakeInput = Mathf.Lerp(0f, 1f, (Speed - maximumSpeedInBrakeZone) / maximumSpeedInBrakeZone);

		// In a brake zone gas fades to zero as speed nears the zone speed: 25 of 50 km/h gives
		// 0.5.
		if (!inBrakeZone) {
			gasInput = 1f;
		} else {
			gasInput = Mathf.Lerp (1f, 0f, Speed / maximumSpeedInBrakeZone);
		}

		if (_AIType == AIType.FollowWaypoints) {
			// The checkpoint is lifted to the car's height so only horizontal distance counts
			// toward the pass radius.
			if (transform.InverseTransformPoint (new Vector3 (currentCheckpointPos.x, transform.position.y, currentCheckpointPos.z)).magnitude < nextWaypointPassRadius) {
				++currentWaypoint;

				// Past the last waypoint a lap is counted; reaching nbLap finishes the car,
				// otherwise it restarts at waypoint 0.
				if (currentWaypoint >= waypointsContainer.waypoints.Count) {
					lap++;
					if (lap >= nbLap) { 
						IsFinnished = true;
					} else {

						currentWaypoint = 0;
					}

				}
				// Skipped once finished, since currentWaypoint then equals the waypoint count.
				if (!IsFinnished)
					currentCheckpointPos = waypointsContainer.waypoints [currentWaypoint].position + waypointsContainer.waypoints [currentWaypoint].right * ((Utils.nbRandom (OffsetCheckpointPos * 10) / 10f) - OffsetCheckpointPos / 2f);

				}
			}



    }

    /// <summary>
    /// Stuck recovery: at or below 5 km/h and not moving forward in local space, resetTime grows,
    /// while forward driving above 5 km/h clears it. After 2 seconds the car reverses; after 4
    /// seconds or on reaching 20 km/h it goes forward again with 0.2 s of forced braking and the
    /// timer cleared. While reversing above 5 km/h the timer is left as is.
    /// </summary>
    private void Resetting()
    {

        if (Speed <= 5f)
        {
            if (transform.InverseTransformDirection (rigid.velocity).z < 1f)
			
                resetTime += Time.deltaTime;
        }
        else if (carController.direction == 1)
            resetTime = 0f;

        if (resetTime >= 2f && carController.direction == 1)
        {

			carController.direction = -1f;

        }

        if (resetTime >= 4f || Speed >= 20)
        {

            if (carController.direction == -1)
            {

				carController.direction = 1f;

				ForceBrake = 0.2f;
                resetTime = 0f;

            }

        }


    }

    /// <summary>
    /// Casts six rays from a point at the car's centre, at front-wheel height plus 0.8: two wide at
    /// ±25 degrees, two tight at ±7 and two sideways at ±90. Each hit on a non-trigger collider
    /// outside the car's own hierarchy pushes steering away from its side, harder when closer; rays
    /// turned by a positive angle, to the car's right, push negative.
    /// </summary>
    private void FixedRaycasts()
    {

        Vector3 rayDirection = transform.TransformDirection(new Vector3(0f, 0f, 1));

        Vector3 frontBumperPos = new Vector3(transform.position.x, carController.FrontWheels[0].transform.position.y + .8f, transform.position.z);

        Debug.DrawRay(frontBumperPos, Quaternion.AngleAxis(25, transform.up) * rayDirection * wideRayLength, Color.white);
        Debug.DrawRay(frontBumperPos, Quaternion.AngleAxis(-25, transform.up) * rayDirection * wideRayLength, Color.white);
        Debug.DrawRay(frontBumperPos, Quaternion.AngleAxis(7, transform.up) * rayDirection * tightRayLength, Color.white);
        Debug.DrawRay(frontBumperPos, Quaternion.AngleAxis(-7, transform.up) * rayDirection * tightRayLength, Color.white);
        Debug.DrawRay(frontBumperPos, Quaternion.AngleAxis(90, transform.up) * rayDirection * sideRayLength, Color.white);
        Debug.DrawRay(frontBumperPos, Quaternion.AngleAxis(-90, transform.up) * rayDirection * sideRayLength, Color.white);

        RaycastHit hit;
        float wideRayInput;
        bool wideRay1hit;
        if (Physics.Raycast(frontBumperPos, Quaternion.AngleAxis(25, transform.up) * rayDirection, out hit, wideRayLength, obstacleLayers) && !hit.collider.isTrigger && hit.transform.root != transform)
        {
            Debug.DrawRay(frontBumperPos, Quaternion.AngleAxis(25, transform.up) * rayDirection * wideRayLength, Color.red);
            // Strength scales with nearness: a hit halfway along a 20-unit ray gives -0.25, and
            // one at the origin -0.5.
            wideRayInput = Mathf.Lerp(-.5f, 0f, hit.distance / wideRayLength);
            wideRay1hit = true;
        }
        else
        {

            wideRayInput = 0f;
            wideRay1hit = false;

        }
        float wideRayInput2;
        bool wideRay2hit;

        if (Physics.Raycast(frontBumperPos, Quaternion.AngleAxis(-25, transform.up) * rayDirection, out hit, wideRayLength, obstacleLayers) && !hit.collider.isTrigger && hit.transform.root != transform)
        {
            Debug.DrawRay(frontBumperPos, Quaternion.AngleAxis(-25, transform.up) * rayDirection * wideRayLength, Color.red);
            wideRayInput2 = Mathf.Lerp(.5f, 0f, hit.distance / wideRayLength);
            wideRay2hit = true;

        }
        else
        {
            wideRayInput2 = 0f;
            wideRay2hit = false;

        }

        float tightRayInput;
        bool tightRay1hit;

        if (Physics.Raycast(frontBumperPos, Quaternion.AngleAxis(7, transform.up) * rayDirection, out hit, tightRayLength, obstacleLayers) && !hit.collider.isTrigger && hit.transform.root != transform)
        {
            Debug.DrawRay(frontBumperPos, Quaternion.AngleAxis(7, transform.up) * rayDirection * tightRayLength, Color.red);
            // Tight and side rays push up to 1, twice as much as the wide rays.
            tightRayInput = Mathf.Lerp(-1f, 0f, hit.distance / tightRayLength);

            tightRay1hit = true;
        }
        else
        {
            tightRayInput = 0f;

            tightRay1hit = false;
        }

        float tightRayInput2;
        bool tightRay2hit;

        if (Physics.Raycast(frontBumperPos, Quaternion.AngleAxis(-7, transform.up) * rayDirection, out hit, tightRayLength, obstacleLayers) && !hit.collider.isTrigger && hit.transform.root != transform)
        {
            Debug.DrawRay(frontBumperPos, Quaternion.AngleAxis(-7, transform.up) * rayDirection * tightRayLength, Color.red);
            tightRayInput2 = Mathf.Lerp(1f, 0f, hit.distance / tightRayLength);
            tightRay2hit = true;
        }
        else
        {
            tightRayInput2 = 0f;
            tightRay2hit = false;
        }

        float leftSideRayInput;

        bool leftSideRayhit;

        if (Physics.Raycast(frontBumperPos, Quaternion.AngleAxis(90, transform.up) * rayDirection, out hit, sideRayLength, obstacleLayers) && !hit.collider.isTrigger && hit.transform.root != transform)
        {
            Debug.DrawRay(frontBumperPos, Quaternion.AngleAxis(90, transform.up) * rayDirection * sideRayLength, Color.red);
            leftSideRayInput = Mathf.Lerp(-1f, 0f, hit.distance / sideRayLength);
            leftSideRayhit = true;
        }
        else
        {
            leftSideRayInput = 0f;
            leftSideRayhit = false;

        }

        float rightSideRayInput;
        bool rightSideRayhit;

        if (Physics.Raycast(frontBumperPos, Quaternion.AngleAxis(-90, transform.up) * rayDirection, out hit, sideRayLength, obstacleLayers) && !hit.collider.isTrigger && hit.transform.root != transform)
        {
            Debug.DrawRay(frontBumperPos, Quaternion.AngleAxis(-90, transform.up) * rayDirection * sideRayLength, Color.red);
            rightSideRayInput = Mathf.Lerp(1f, 0f, hit.distance / sideRayLength);
            rightSideRayhit = true;
        }
        else
        {
            rightSideRayInput = 0f;
            rightSideRayhit = false;

        }

        if (wideRay1hit || wideRay2hit || tightRay1hit || tightRay2hit || leftSideRayhit || rightSideRayhit)
        {

            raycasting = true;

        }
        else
        {
            raycasting = false;

        }

        // Pushes are summed, so hits on both sides partly cancel; a net push above 0.1 makes
        // Navigation drop the target angle and steer by the rays alone.
        if (raycasting)
            rayInput = wideRayInput + tightRayInput2 + tightRayInput + wideRayInput2 + leftSideRayInput + rightSideRayInput;
        else
            rayInput = 0f;

        if (raycasting && Mathf.Abs(rayInput) > .1f)
        {
            ignoreWaypointNow = true;

        }
        else
        {
            ignoreWaypointNow = false;
            

        }

    }

    /// <summary>
    /// Gas is full until speed reaches 90 percent of currentMaxSpeed, then tapers: at 95 percent
    /// the factor is 0.5, and at the cap 0. Multiplying by direction turns it into reverse gas when
    /// backing up.
    /// </summary>
    private void FeedRCC()
    {

        //GAS INPUT
        carController.gasInput = carController.direction * gasInput * Mathf.Clamp01(Mathf.Lerp(10f, 0f, Speed / currentMaxSpeed));
        //STEER INPUT
        if (Mathf.Sign (carController.steerInput) != Mathf.Sign (steerInput)) {
		
			// When wanted and applied steering differ in sign, applied steering first returns
			// toward zero at SteerATT per second without crossing it; Mathf.Sign treats zero as
			// positive.
			if (carController.steerInput < 0) {
			
				carController.steerInput += Time.deltaTime * SteerATT;
				if (carController.steerInput > 0)
					carController.steerInput = 0f;
			
			} else if (carController.steerInput > 0) {
			
				carController.steerInput -= Time.deltaTime * SteerATT;
				if (carController.steerInput < 0)
					carController.steerInput = 0f;
			
			}
		
		} 
		// Applied steering then grows toward a larger wanted magnitude at SteerACC per second,
		// stopping on the target; a smaller wanted value of the same sign leaves it unchanged.
		if (Mathf.Abs (carController.steerInput) < Mathf.Abs (steerInput)) {
			if (carController.steerInput < steerInput) {
			
				carController.steerInput += Time.deltaTime * SteerACC;
				if (carController.steerInput > steerInput)
					carController.steerInput = steerInput;
			
			} else if (carController.steerInput > steerInput) {
			
				carController.steerInput -= Time.deltaTime * SteerACC;
				if (carController.steerInput < steerInput)
					carController.steerInput = steerInput;
			
			}
		}

        //ForceBrake
        if (ForceBrake > 0) {

            // While forced braking counts down, the 200 brake is applied only with steering under
            // 0.1; otherwise brakeInput is not written and keeps its last value.
            ForceBrake -= Time.deltaTime;

            if (Mathf.Abs(carController.steerInput) < 0.1f)
                carController.brakeInput = 200f;


        } else {
		
			carController.brakeInput = brakeInput;
		
		}



    }

    /// <summary>
    /// Entering a brake zone trigger stores its target speed; leaving any brake zone clears it.
    /// </summary>
    private void OnTriggerEnter(Collider col)
    {

        if (col.gameObject.GetComponent<RCC_AIBrakeZone>())
        {

            inBrakeZone = true;
            maximumSpeedInBrakeZone = col.gameObject.GetComponent<RCC_AIBrakeZone>().targetSpeed;

        }

    }

    private void OnTriggerExit(Collider col)
    {

        if (col.gameObject.GetComponent<RCC_AIBrakeZone>())
        {

            inBrakeZone = false;
            maximumSpeedInBrakeZone = 0f;

        }

    }

    /// <summary>
    /// Hitting the player faster than minSpdForCrash crashes the car if carCanCrash is set; in
    /// shake-off missions each contact also rolls a new ForceBrakeDelay of 0.2 plus a tenth of
    /// Utils.nbRandom(8).
    /// </summary>
    private void OnCollisionEnter(Collision col)
    {

        if (carCanCrash && col.gameObject.CompareTag("Player"))
        {

            if (col.relativeVelocity.magnitude > minSpdForCrash)
            {
				
                GoingCrash();

            }


        }

		if (myShakeMain && col.gameObject.CompareTag("Player")) {
		

			ForceBrakeDelay = 0.2f + (Utils.nbRandom(8)/10f);

		}

    }

	/// <summary>
	/// Runs every physics step while touching the player, so mission damage is reported repeatedly
	/// and shake-off forced braking is renewed on each step.
	/// </summary>
	void OnCollisionStay(Collision col)
	{
		if (myShakeMain && col.gameObject.CompareTag("Player")) {

			myShakeMain.GetCarDamage();
			ForceBrake= ForceBrakeDelay;

		} else if (myArrestMain && col.gameObject.CompareTag("Player")) {
		
			myArrestMain.SetCarDamage();
		
		}

	}

    /// <summary>
    /// Only the first call has effect: it stops the engine sound, flags the crash so Navigation
    /// coasts, and shows the smoke with its sound.
    /// </summary>
    void GoingCrash()
    {
        if (IsCrashed)
            return;

        carController.audioSource.Stop();

        IsCrashed = true;

        crashedSmokes.gameObject.SetActive(true);

        crashedSmokes.EnableEmission(true);

        crashedSmokes.GetComponent<AudioSource>().Play();

    }

	/// <summary>
	/// Hides the Gyrophare object if one is set and marks the car finished, so Navigation brakes it
	/// to a stop.
	/// </summary>
	public void ForceFinnish(){

		if (Gyrophare) {
		
			Gyrophare.SetActive (false);
		
		}

		IsFinnished = true;

	}

	public void ForceFinnishCrashed(){

		GoingCrash ();

	}

}
