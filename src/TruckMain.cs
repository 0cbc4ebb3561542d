/*
 * Runs a mission in which the player's helicopter must land on a moving truck or boat. This object
 * copies myTruckPad's pose every frame, and its trigger callbacks count overlapping helicopter
 * colliders on layer 8 to cap speed while near. Touching it while grounded wins the mission. An
 * intro camera shot runs until a click after 2 seconds, or automatically at 12 seconds. Elapsed
 * time is kept in Config.winScore, and currentScore2 flags a landing heading opposite the vehicle.
 * The mission fails once the vehicle's own isFinnish turns true.
 */
using UnityEngine;
#pragma warning disable 0618

public class TruckMain : MonoBehaviour
{
    Transform myPad;
    Write myWrite;
    public Transform myTruckPad;
    public AIMain myCar;
    public BoatMove myBoat;
    HelicopterController myHeli;
    public Transform CameraFirstPos;
    bool isFinnished = false;
    public bool StepIntro = true;
    float initSpeedHeli;
    float count = 0;
    CameraMove myCameraMove;
    ManageMission manageMission;
    float mytime = 0;
    public bool SlowMode;
    public bool isBoat;
    public Transform ForcePositionCopter;
    int nbCol;

    void Awake()
    {
        myPad = transform;
        myHeli = GameObject.Find("Player").GetComponent<HelicopterController>();
        isFinnished = false;
        myWrite = (Write)GameObject.Find("Main Camera").GetComponent(typeof(Write));
        myCameraMove = (CameraMove)GameObject.Find("Main Camera").GetComponent(typeof(CameraMove));
        manageMission = GameObject.Find("Missions").GetComponent<ManageMission>();
    }

    void Start()
    {
        // The original forward speed is cached so ExitSlowMode can restore it.
        initSpeedHeli = myHeli.FORWARD_MAXSPEED;
        mytime = 0;
        Config.winScore = "0";
        Config.currentScore = 0;
        Config.currentScore2 = 0;
        if (!isBoat)
        {
            myWrite.ecrireTopLeft("Land on the truck", 0, true);
            myWrite.InstructionMsg("Intercept the truck, and land on it. Landing backwards will give you 3 stars !", 0, 0.5f);
        }
        else
        {
            myWrite.ecrireTopLeft("Land on the boat", 0, true);
            myWrite.InstructionMsg("Intercept the boat, and land on it. Landing backwards will give you 3 stars !", 0, 0.5f);
        }
        StartCameraIntro();
        GetComponent<AudioSource>().PlayDelayed(2);
    }

    void StartCameraIntro()
    {
        // The camera goes from CameraFirstPos toward a point 2 units below the pad.
        myCameraMove.DecrocheAndGo(CameraFirstPos.position, myTruckPad.position - myTruckPad.up * 2, -CameraFirstPos.right);
        Config.AllControl.SetActive(false);
    }

    void Update()
    {
        // The pose is copied before the isFinnished check, so the pad keeps following the vehicle
        // after the mission ends.
        myPad.position = myTruckPad.position;
        myPad.rotation = myTruckPad.rotation;
        if (isFinnished)
        {
            return;
        }

        if (StepIntro)
        {
            count += Time.deltaTime;
            // Clicks in the first 2 seconds are ignored; after 12 seconds the intro ends on its
            // own.
            if (count > 2)
            {
                if (Input.GetMouseButtonDown(0) || count > 12)
                {
                    StepIntro = false;
                    myWrite.InstructionEnd();
                    myCameraMove.StopDecroche(true);
                    Config.AllControl.SetActive(true);
                }
            }
        }

        //test if the car/boat stop the mission
        if (!isBoat && myCar.isFinnish)
        {
            missionFAILED();
        }
        else if (isBoat && myBoat.isFinnish)
        {
            missionFAILED();
        }

        float dif;
        if (!isBoat)
        {
            dif = Mathf.DeltaAngle(myHeli.transform.eulerAngles.y, myCar.transform.eulerAngles.y);
        }
        else
        {
            dif = Mathf.DeltaAngle(myHeli.transform.eulerAngles.y, myBoat.transform.eulerAngles.y);
        }
        // A heading difference of more than 100 degrees counts as backwards. For example, with the
        // heli at 10 and the truck at 190, DeltaAngle is 180, which sets the flag. It is
        // re-evaluated each frame, so its value at touchdown decides the 3 stars.
        if (Mathf.Abs(dif) > 100)
        {
            Config.currentScore2 = 1;
        }
        else
        {
            Config.currentScore2 = 0;
        }

        if (Config.Step == Config.stepInGame)
        {
            // Time accumulates only during the in-game step and is shown to one decimal.
            mytime += Time.deltaTime;
            Config.winScore = mytime.ToString("F1");
        }
    }

    void OnCollisionStay(Collision check)
    {
        if (isFinnished)
        {
            return;
        }
        //layer 8 = heli
        if (check.gameObject.layer == 8 && myHeli.IsOnGround)
        {
            missionOK();
        }
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.layer == 8)
        {
            // nbCol counts overlapping helicopter colliders, so slow mode ends only when the last
            // one leaves. Resetting it to 0 keeps an extra exit from leaving it negative.
            nbCol++;
            EnterSlowMode();
        }
    }

    void OnTriggerExit(Collider other)
    {
        if (other.gameObject.layer == 8)
        {
            nbCol--;
            if (nbCol <= 0)
            {
                ExitSlowMode();
                nbCol = 0;
            }
        }
    }

    void EnterSlowMode()
    {
        if (isFinnished)
        {
            return;
        }
        if (!SlowMode)
        {
            SlowMode = true;
            // Forward speed is capped at 15 and the engine-stop flag is set; ExitSlowMode restores
            // the forward speed.
            myHeli.FORWARD_MAXSPEED = 15;
            myHeli.ChangeAllMaxspeed();
            myHeli.ChangeBackwardMaxspeed();
            myHeli.ForceStopEngine = true;
            myWrite.InstructionMsg("Slow down, you are close.", 5, 0.3f);
        }
    }

    void ExitSlowMode()
    {
        if (isFinnished)
        {
            return;
        }
        if (SlowMode)
        {
            SlowMode = false;
            myHeli.FORWARD_MAXSPEED = initSpeedHeli;
            myHeli.ChangeAllMaxspeed();
        }
    }

    void missionOK()
    {
        isFinnished = true;
        myHeli.SetForceReset();
        Config.AllControl.SetActive(false);
        if (!isBoat)
        {
            myCar.ForceFinnish();
        }
        else
        {
            myBoat.ForceFinnish();
        }

        // Time is rounded to 0.1 s, so 23.46 becomes 23.5. A backwards landing gives 3 stars, a
        // time at or below star2 seconds gives 2, and anything else gives 1.
        float timer = Mathf.Round(mytime * 10) / 10;
        if (Config.currentScore2 != 0)
        {
            Config.winNbStar = 3;
        }
        else if (timer <= Config.currentMISSION.star2)
        {
            Config.winNbStar = 2;
        }
        else
        {
            Config.winNbStar = 1;
        }
        Config.winScore = timer.ToString();

        //FORCE POSITION
        Config.ForcePositionCopter = ForcePositionCopter.position;
        Config.ForceRotationCopter = ForcePositionCopter.rotation;

        // The win is reported 2 seconds after landing.
        Invoke("fin", 2);
    }

    void fin()
    {
        manageMission.WinMission();
    }

    void missionFAILED()
    {
        // Setting isFinnished makes Update return early, so LostMission is called only once.
        isFinnished = true; //enleve les controls
        myWrite.hasFailedExplication = true;
        myWrite.failedExplication = "You take too many time";
        manageMission.LostMission();
    }
}
