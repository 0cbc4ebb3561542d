/*
 * Runs a storm mission in which the helicopter fetches oxygen cylinders from a mountain top and
 * then lands on a pad. Awake swaps in a stormy skybox and fog, and OnDestroy restores them. Start
 * resets the scores and plays a camera intro, and Update ends that intro on a click or after a
 * timeout. Ending the intro enables the controls and starts a gust cycle, in which ForceForce and
 * StopForce keep rescheduling each other through Invoke. While the helicopter is airborne,
 * FixedUpdate applies each gust as a force and eases the roll toward a target. Landing while in
 * slow mode finishes the pickup, and MissionOK turns the score into stars.
 */
using UnityEngine;

public class TempestMain : MonoBehaviour
{
	private Write myWrite;
    /// <summary>
    /// Once true, Update does nothing more, and EnterSlowMode and ExitSlowMode return early.
    /// </summary>
    private bool isFinnished = false;
    public AudioSource audioOk;
    public GameObject myBeacon;
    public Transform beaconPos2;
    public Material skyTempest;
    private Material skyOrigin;
    private CameraMove myCameraMove;
    public Transform CameraFirstPos;
    public bool StepIntro = true;
    public bool SlowMode = false;
    private HelicopterController myHeli;
    private float count;
    private Clignote myWarn;
    public GameObject Colis;
    public GameObject Star2;


    void Awake()
    {
        myWrite = (Write)GameObject.Find("Main Camera").GetComponent(typeof(Write));
        myCameraMove = (CameraMove)GameObject.Find("Main Camera").GetComponent(typeof(CameraMove));
        myHeli = GameObject.Find("Player").GetComponent<HelicopterController>();
        myWarn = (Clignote)GameObject.Find("EndMission").GetComponent(typeof(Clignote));
        isFinnished = false;
        skyOrigin = RenderSettings.skybox;
        // The original skybox is kept in skyOrigin so that OnDestroy can put it back.
        RenderSettings.skybox = skyTempest;
        RenderSettings.fog = true;
    }

    void Start()
    {
        Star2.SetActive(false);
        Config.winScore = "0";
        Config.currentScore = 0;
        Config.currentScore2 = 0f;
        myWrite.ecrireTopLeft("Go to the top of the mountain", 0, true);
        myWrite.InstructionMsg("Get back the oxygen cylinders that are on the top of the mountain.", 0f, 0.5f);
        StartCameraIntro();
	}

    void StartCameraIntro()
    {
        myCameraMove.DecrocheAndGo(CameraFirstPos.position, Colis.transform.position + Vector3.up * 2f, CameraFirstPos.right);
        Config.AllControl.SetActive(false);
        myBeacon.SetActive(false);
    }




    float rollforce = 0.33f;
    public int isForceForce = 0;
    public float isForceRoll = 0f;
    public int isForceForceUP = 0;

    void Update()
    {
        if (isFinnished) { return; }

        if (StepIntro)
        {
            // Clicks are ignored for the first 2 seconds of the intro, and after 12 seconds the
            // intro ends on its own.
            count += Time.deltaTime;
            if (count > 2)
            {
                if (Input.GetMouseButtonDown(0) || count > 12)
                {
                    StepIntro = false;
                    myWrite.InstructionEnd();
                    myCameraMove.StopDecroche(true);
                    Config.AllControl.SetActive(true);
                    myBeacon.SetActive(true);
                    Star2.SetActive(true);
                    // The first gust starts 3.5 seconds after control is handed back, which begins
                    // the ForceForce/StopForce loop.
                    Invoke("ForceForce", 3.5f);

                }
            }
        }


        // Setting isFinnished right away makes Update return on later frames, so missionPREOK is
        // scheduled only once.
        if (SlowMode && myHeli.IsOnGround)
        {
            isFinnished = true;
            Invoke("missionPREOK", 3f);
        }
    }

    public void missionPREOK()
    {
        Colis.SetActive(false);
        audioOk.Play();
        myWrite.ecrireTopLeft("Land on the pad", 2, true);
        myWrite.InstructionMsg("Good, you have the oxygen cylinders ! Now land on the pad.", 7f, 0.3f);
        // Moving the beacon points the player from the cylinders to the landing pad.
        myBeacon.transform.position = beaconPos2.position;
        myWarn.setWarning(true);
        ExitSlowMode();
    }


    public void MissionOK()
    {
        // Stops the pending gust loop and any missionPREOK that is still scheduled.
        CancelInvoke();
        // Example: with star3 = 10 and star2 = 5, a score of 7 gives 2 stars, and any score below
        // 5 still gives 1.
        if (Config.currentScore >= Config.currentMISSION.star3)
        {
            Config.winNbStar = 3;
        }
        else if (Config.currentScore >= Config.currentMISSION.star2)
        {
            Config.winNbStar = 2;
        }
        else
        {
            Config.winNbStar = 1;
        }
        Config.winScore = Config.currentScore.ToString();
    }

    public void getStar()
    {
        GetComponent<AudioSource>().Play();
        Config.currentScore++;
    }

    public void EnterSlowMode()
    {
        // After the pickup, entering the slow zone again changes nothing.
        if (isFinnished)
        {
            return;
        }

        // Only the first entry shows the messages and sets ForceStopEngine, so repeated trigger
        // entries do not repeat them.
        if (!SlowMode)
        {
            SlowMode = true;
            myWrite.ecrireTopLeft("Land next to the oxygen cylinders", 0, true);
            myWrite.InstructionMsg("Land next to the oxygen cylinders", 6f, 0.3f);
            myHeli.ForceStopEngine = true;
        }
    }

    public void ExitSlowMode()
    {

        if (isFinnished)
        {
            return;
        }

        if (SlowMode)
        {
            SlowMode = false;
        }
    }

    void OnDestroy()
    {
        RenderSettings.skybox = skyOrigin;
        RenderSettings.fog = false;
        // Clears any leftover roll so the helicopter does not keep tilting after the storm object
        // is gone.
        myHeli.tempestRight = 0f;
    }

    private void FixedUpdate()
    {
        // On the ground there is no gust force, and the roll is left unchanged.
        if (myHeli.IsOnGround) { return; }

        if(isForceForce != 0)
        {
            // The force is applied in the helicopter's local axes: the sideways push is 4500 times
            // the side direction, and the upward push is 4400 times the up direction.
            myHeli.GetComponent<Rigidbody>().AddRelativeForce(new Vector3(4500 * isForceForce, 4400 * isForceForceUP, 0f));
        }


        // tempestRight moves toward isForceRoll by 0.02 per physics step and is clamped so it
        // never overshoots. Example: from 0 toward 0.33, it takes 17 steps, and the last one
        // clamps 0.34 down to 0.33.
        if (myHeli.tempestRight < isForceRoll)
        {
            myHeli.tempestRight += 0.02f;
            if (myHeli.tempestRight > isForceRoll)
            {
                myHeli.tempestRight = isForceRoll;
            }
        }
        else
        {
            myHeli.tempestRight -= 0.02f;
            if (myHeli.tempestRight < isForceRoll)
            {
                myHeli.tempestRight = isForceRoll;
            }
        }
    }

    void ForceForce()
    {

        isForceForceUP = Utils.nbRandomSens();
        isForceForce = Utils.nbRandomSens();
        // The roll target follows the side direction, scaled by rollforce.
        isForceRoll = isForceForce * rollforce;
        // A gust lasts nbRandom(2) + 2.5 seconds before StopForce clears it.
        Invoke("StopForce", Utils.nbRandom(2) + 2.5f);
    }

    void StopForce()
    {
        isForceForceUP = 0;
        isForceForce = 0;
        isForceRoll = 0f;
        // The calm lasts nbRandom(2) + 0.7 seconds before the next gust.
        Invoke("ForceForce", Utils.nbRandom(2) + 0.7f);
    }
}
