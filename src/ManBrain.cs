/*
 * State machine for the stranded person, keyed by stepAnim. The person alternates idle and waving
 * until GoLadder starts a walk to a point just behind PlayerLadder. The person then turns to match
 * the ladder's heading and climbs until within 2 units below that point. At that point
 * SafeInCopter is reported to the parent RescueHeli. OutCopter places the person beside the
 * helicopter and walks them away. A layer 8 trigger hit in any non-negative state plays the death
 * animation and reports DeathMan a second later.
 */
using UnityEngine;

public class ManBrain : MonoBehaviour {

 	Animator myAnim;

	public float MAXSPEED = 0.3f;
    public float MAXTURN = 2f;
    public GameObject HidePerso;
    /// <summary>
    /// States used: 0 idle, 1 waving, 2 walking to the ladder, 22 turning to face it, 3 climbing,
    /// 10 aboard, 11 walking out, 12 standing afterwards, -1 dead.
    /// </summary>
    public int stepAnim;
    public AudioSource audioDeath;

    Transform thisTransform;
	Transform myHeli;
	Param2Point myParam2Point;
	Transform ladderCheck;
	Vector3 vGoal;
	RescueHeli myMission;
	float countTime = 0f;

	float currentSpeedMove = 0f;
	float currentSpeedTurn = 0f;

	float coefSpeedClimb = 1.8f;
	float coefSpeedWalk = 1.9f;

    /// <summary>
    /// Extra seconds added to the 3 s idle before each wave. It starts at 1 and is rerolled to 0, 1
    /// or 2 after each wave.
    /// </summary>
    float nbRandom;

	void Awake () {
		myMission = transform.parent.GetComponent<RescueHeli>();
		// config display
		myAnim = GetComponent<Animator>();
		myAnim.Play("idle3");
        stepAnim = 0;
		// Starting the timer at 2 s with nbRandom at 1 makes the first wave come after about 2 s
		// instead of 4.
		countTime = 2f;
        //Position
		thisTransform = transform;
		myParam2Point = new Param2Point();
		ladderCheck = GameObject.Find("PlayerLadder").transform;
		myHeli = GameObject.Find("Player").transform;

        nbRandom = 1f;

        GetComponent<AudioSource>().volume = 0.7f;



    }

	float currentY;

    void Update () {
		// Recomputed every frame so walking and climbing follow the ladder as the helicopter
		// moves. The goal sits 0.45 behind the ladder check.
		vGoal = ladderCheck.position - ladderCheck.forward * 0.45f;


        switch (stepAnim)
        {
            case 0:
                // Wait and idle
                countTime += Time.deltaTime;
                if (countTime > 3 + nbRandom)
                {
                    countTime = 0f;
                    stepAnim = 1;
                    myAnim.CrossFade("waving", 0.3f);
                    GetComponent<AudioSource>().Play();
                }
                break;

            case 1:
                // Wait and idle
                countTime += Time.deltaTime;
                if (countTime >= 2.5f)
                {
                    countTime = 0f;
                    stepAnim = 0;
                    myAnim.CrossFade("idle3", 0.3f);
                    nbRandom = Random.Range(0, 3);
                }
                break;

            case 2:
                // Go to ladder
                float distanceToLadder = moveGo(vGoal);

                // fin du pas
                if (distanceToLadder < 0.2f)
                {
                    // Within 0.2 units horizontally the walk ends, and the animation slows to 0.2
                    // while the person turns in place.
                    stepAnim = 22;
                    myAnim.speed = 0.2f;
                }
                break;
            case 3: // in climb
                ClimbLadder();

                // This difference is the climb left to go; at 2 units or less the person counts as
                // aboard.
                if (vGoal.y - thisTransform.position.y <= 2f)
                {
                    SafeInCopter();
                }
                break;
            case 11:
                // Walks toward a point 10 units off the helicopter's right side and stops within 1
                // unit of it.
                float distanceToExit = moveGo(myHeli.position + myHeli.right * 10f);
                Debug.DrawLine(myHeli.position, myHeli.position + myHeli.right * 10f);
                if (distanceToExit < 1f)
                {
                    stepAnim = 12;
                    myAnim.speed = 1f;
                    myAnim.CrossFade("idle3", 0.3f);
                }
                break;
            case 22:
                bool pretToClimb = movePositonCorrect();
                if (pretToClimb)
                {
                    stepAnim = 3;
                    countTime = 0f;
                    myAnim.speed = coefSpeedClimb;
                    myAnim.CrossFade("climbing", 0.3f);
                    // The climb offset starts at the current height relative to vGoal, so
                    // ClimbLadder continues from where the person stands instead of jumping.
                    currentY = thisTransform.position.y - vGoal.y;
                }
                break;
            default:
                break;
        }
    }

	public void GoLadder() {
		stepAnim = 2;
		Destroy(GetComponent<Collider>()); 
		myAnim.CrossFade("walking", 0.1f);
		myAnim.speed = coefSpeedWalk;
        currentSpeedMove = 0f;
        currentSpeedTurn = 0f;
    }

    void ClimbLadder() {
		// Rises 0.55 × 1.8 = 0.99 units per second relative to vGoal, which keeps following the
		// ladder.
		currentY += Time.deltaTime * 0.55f * coefSpeedClimb;
		Vector3 nextPos = vGoal;
		nextPos.y += currentY;
		thisTransform.position = nextPos;
	}

    void SafeInCopter()
    {
        myMission.SafeInCopter();
        stepAnim = 10;
        HidePerso.SetActive(false);
    }

    public void OutCopter() {
        stepAnim = 11;
        HidePerso.SetActive(true);
        myAnim.Play("walking");
        // Faces 130 degrees around from the helicopter's heading and appears 1.5 units to its
        // right and 0.8 units below its origin.
        thisTransform.eulerAngles = myHeli.eulerAngles + Vector3.up * 130f;
        thisTransform.position = myHeli.position + myHeli.right * 1.5f - myHeli.up * 0.8f;
    }

    bool movePositonCorrect() {
		float ladderHeading = ladderCheck.eulerAngles.y;
		float heading = thisTransform.eulerAngles.y;

		// rotate character on y
		heading = Mathf.LerpAngle(heading, ladderHeading, Time.deltaTime * 7f);
		Vector3 vTemp = thisTransform.eulerAngles;
		vTemp.y = heading;
		thisTransform.eulerAngles = vTemp;
		// Turns with a frame-rate-scaled LerpAngle and reports ready once within 4 degrees of the
		// ladder's heading.
		return (Mathf.Abs(Mathf.DeltaAngle(heading,ladderHeading)) < 4f);
	}
		
	float moveGo(Vector3 goal) {
		myParam2Point.calculParam(thisTransform.position, goal, thisTransform.eulerAngles.y);

        // calcul de la vitesse eleve si c'est loin
        float goalSpeedMove = Mathf.Clamp(myParam2Point.distanceXZ * 0.5f, 0.6f, 1f);

		// Turn rate is angleXZ over 35, clamped to ±1. Move speed above is half of distanceXZ,
		// clamped to 0.6 to 1; for example, 1.5 units away gives 0.75.
		float goalSpeedTurn = Mathf.Clamp(myParam2Point.angleXZ / 35f, -1f, 1f);
		currentSpeedTurn = Mathf.Lerp(currentSpeedTurn, goalSpeedTurn, Time.deltaTime * 4f);
		Vector3 euler = thisTransform.eulerAngles;
		euler.y += currentSpeedTurn * Time.deltaTime * MAXTURN;
		thisTransform.eulerAngles = euler;
		
		// speed

		currentSpeedMove = Mathf.Lerp(currentSpeedMove, goalSpeedMove, Time.deltaTime * 4f);
		myAnim.speed = Mathf.Clamp01(currentSpeedMove * 1.2f);
		Vector3 tempMovePos = thisTransform.position;
		// Steps along the heading in XZ, with Mathf.Deg2Rad converting degrees to radians. At full
		// speed this covers 0.3 × 1.9 = 0.57 units per second.
		tempMovePos.x += currentSpeedMove * Time.deltaTime * MAXSPEED * coefSpeedWalk * Mathf.Sin(thisTransform.eulerAngles.y * Mathf.Deg2Rad);
		tempMovePos.z += currentSpeedMove * Time.deltaTime * MAXSPEED * coefSpeedWalk * Mathf.Cos(thisTransform.eulerAngles.y * Mathf.Deg2Rad);
		thisTransform.position = tempMovePos;

		// Returns the distance measured before this frame's step.
		return myParam2Point.distanceXZ;
	}

	void Death() {
		stepAnim = -1;
		myAnim.CrossFade("death",1f);
		audioDeath.Play();
		// The report is delayed one second so the death cross-fade plays first.
		Invoke ("TellManDeath", 1f);
	}

	void TellManDeath() {
		myMission.DeathMan();
	}

	void OnTriggerEnter(Collider check) {
		// Death sets stepAnim to -1, so further hits are ignored and the death is reported only
		// once.
		if (check.gameObject.layer == 8 && stepAnim >= 0) {
			Death();
		}
	}
}
