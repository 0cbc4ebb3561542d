/*
 * Runs a timed, multi-lap drift challenge. At start it reads the mission's target drift score, lap
 * count, time limit and damage flag from Config, then subscribes to the car physics' damage and
 * drift-point callbacks. Each in-game frame it counts the timer down and moves the player's goal
 * along the chain of TrackNode transforms. Passing the last node of the last lap ends the race,
 * and after a short delay MissionWaitEnd checks whether the required drift score has been reached.
 * While racing, Config.currentScore holds the points still required; on success it is overwritten
 * with the earned total, which decides the stars.
 */
using UnityEngine;
#pragma warning disable 0618

/// <summary>
/// Manage the functionning of a challenge
/// </summary>
public class TrackMain : MonoBehaviour
{
    [Header("RACE")]
    public Transform trackPath;
    [Header("CONFIG")]
    public Transform ForceRespawn;
    public int currentLap = 1;
    public int NbLap = 2;
    public GameObject CrashedSmokes;
    public ElectronicRoadSignScript LedSign;
    [Header("REALTIME")]
    public bool isFinished = false;
    public Transform firstNode;
    public Transform goalNode;
    public Transform goalRadar;
    public float TimeLeft;
    public float TotalDrift;
    public bool CarDamage;
    Transform myPlayer;
    CarPhysics carPhysics;
    private DriftManager driftManager;
    Param2Point myParam2Point;
    float waitUntilNextDamage = 0;
    bool onceMusic = false;

    void Awake()
    {
        // TrackPath renames its children "1", "2", … in hierarchy order, so the child named "1" is
        // the head of the node chain.
        firstNode = trackPath.Find("1");
    }

    void Start()
    {
        myParam2Point = new Param2Point();
        // GetGoalNodeRadar reads goalNode's TrackNode, so goalNode must be set before it is
        // called.
        goalNode = firstNode;
        GetGoalNodeRadar();
        myPlayer = Config.MyPlayer.transform;
        carPhysics = Config.MyPlayer.carPhysics;
        driftManager = Config.MyPlayer.carPhysics.driftManager;
        // The mission's star1 value is the drift target; currentScore starts at it and counts down
        // as points are earned.
        TotalDrift = Config.currentMISSION.star1;
        Config.currentScore = TotalDrift;
        Config.currentScore2 = 0;
        // The lap count is floored, so an opt1 of 2.7 gives 2 laps.
        NbLap = Mathf.FloorToInt(Config.currentMISSION.opt1);
        TimeLeft = Config.currentMISSION.opt2;
        // Any nonzero opt3 turns car damage on.
        if (Config.currentMISSION.opt3 == 0)
        {
            CarDamage = false;
        }
        else
        {
            CarDamage = true;
        }
        OnInit();
    }

    void OnInit()
    {
        if (CarDamage)
        {
            // Damage starts at 1 and each accepted hit removes 0.5, so the second accepted hit
            // brings it to 0 and fails the mission.
            Config.MyPlayer.carPhysics.UpdateCarDamage(1);
            Config.MyPlayer.carPhysics.GetCarDamageFunc += GetCarDamage;
        }
        driftManager.ShowCarDamage(CarDamage);
        Config.MyPlayer.carPhysics.GetDriftPointFunc += GetDriftPoint;
        Config.MyPlayer.carPhysics.StartRace();
        driftManager.UpdateRaceLap(1, NbLap);
        driftManager.UpdatePointTotalRace(Mathf.RoundToInt(Config.currentScore), Mathf.RoundToInt(Config.currentScore2));
        driftManager.UpdateRaceTime(TimeLeft, true);
        LedSign.SetText(Config.currentMISSION.line1);
        // Ten seconds in, the mission's opening line on the sign is replaced by the lap text.
        Invoke("RefreshLedSign", 10);
    }

    void OnDisable()
    {
        if (CarDamage)
        {
            // Unsubscribes only under the same CarDamage condition that OnInit used to subscribe.
            Config.MyPlayer.carPhysics.GetCarDamageFunc -= GetCarDamage;
        }
        Config.MyPlayer.carPhysics.GetDriftPointFunc -= GetDriftPoint;
        Config.MyPlayer.carPhysics.StopRace();
    }

    /// <summary>
    /// CarPhysics event
    /// </summary>
    public void GetCarDamage()
    {
        // Hits are ignored outside the in-game step and after the race is decided.
        if (Config.Step == Config.stepInGame && !isFinished)
        {
            if (waitUntilNextDamage <= 0)
            {
                // Starts a 2-second cooldown, counted down in Update, so one long contact counts
                // as a single hit.
                waitUntilNextDamage = 2;
                carPhysics.UpdateCarDamage(carPhysics.CarDamage - 0.5f);
                if (carPhysics.CarDamage <= 0)
                {
                    CrashedSmokes.SetActive(true);
                    MissionFailed("Your car is badly damaged...");
                }
            }
        }
    }

    /// <summary>
    /// CarPhysics event
    /// </summary>
    public void GetDriftPoint()
    {
        // Worked example: with TotalDrift 10000 and driftPointTotal 12500, currentScore is -2500
        // and currentScore2 becomes 25, the percentage above target. Once the target is passed,
        // the display shows the earned total and that percentage; before that, it shows the points
        // still missing.
        Config.currentScore = TotalDrift - carPhysics.driftPointTotal;
        if (Config.currentScore <= 0)
        {
            Config.currentScore2 = -Config.currentScore / TotalDrift * 100;
            driftManager.UpdatePointTotalRace(carPhysics.driftPointTotal, Mathf.RoundToInt(Config.currentScore2));    
        }
        else
        {
            driftManager.UpdatePointTotalRace(Mathf.RoundToInt(Config.currentScore), 0);
        }

    }

    private void RefreshLedSign()
    {
        // On the last lap the sign shows "Finish!" instead of a lap count.
        if (currentLap >= NbLap)
        {
            LedSign.SetText("Finish!");
        }
        else
        {
            LedSign.SetText("LAP|" + currentLap + "/" + NbLap);
        }
    }

    void Update()
    {
        // The damage cooldown keeps counting down even outside the in-game step.
        if (waitUntilNextDamage > 0)
        {
            waitUntilNextDamage -= Time.deltaTime;
        }
        if (Config.Step == Config.stepInGame && !isFinished)
        {
            if (!onceMusic)
            {
                // Music starts on the first in-game frame only.
                onceMusic = true;
                Config.myMissionManager.audioMusic.Play();
            }
            TimeLeft -= Time.deltaTime;
            if (TimeLeft <= 0)
            {
                // The timer is clamped to 0 for the display. MissionFailed sets isFinished, so
                // this block stops running from the next frame.
                TimeLeft = 0;
                MissionFailed("Time is up !");
            }
            driftManager.UpdateRaceTime(TimeLeft, false);

            //Manage track nodes
            Vector3 TrackForward = goalNode.TransformDirection(Vector3.forward);
            // A negative dot product means the player has passed the plane through the goal node
            // facing along its forward axis. For example, with a node at z=10 facing +z and the
            // player at z=11, the offset z is -1, the dot is negative and the goal advances.
            Vector3 PlayerNodeOffset = goalNode.position - myPlayer.position;
            float dot = Vector3.Dot(TrackForward, PlayerNodeOffset);
            if (dot < 0)
            {
                // A null nextNode marks the last node of the chain, which is a lap boundary.
                Transform newNode = goalNode.GetComponent<TrackNode>().nextNode;
                if (newNode != null)
                {
                    goalNode = newNode;
                    GetGoalNodeRadar();
                }
                else if (currentLap < NbLap)
                {
                    // The chain loops back to its first node for the next lap.
                    goalNode = firstNode;
                    GetGoalNodeRadar();
                    currentLap++;
                    RefreshLedSign();
                    driftManager.UpdateRaceLap(currentLap, NbLap);
                }
                else
                {
                    isFinished = true;
                    // Changing Config.Step away from stepInGame also stops this Update block.
                    // Controls are disabled, and a drag of 0.5 lets the car coast.
                    Config.Step = Config.stepWinMission;
                    Config.MissionStep = Config.mstepEnd;
                    Config.MyPlayer.playerMove.Reset(true);
                    Config.AllControl.SetActive(false);
                    Config.MyPlayer.GetComponent<Rigidbody>().drag = 0.5f;
                    GetComponent<AudioSource>().Play();
                    // The wait is longer while a drift is still in progress. GetDriftPoint has no
                    // isFinished guard, so it can keep lowering currentScore until MissionWaitEnd
                    // reads it.
                    if (carPhysics.isDrifting)
                    {
                        Invoke("MissionWaitEnd", 3.5f);
                    }
                    else
                    {
                        Invoke("MissionWaitEnd", 0.5f);
                    }
                }
            }

            //Get the goal Radar orientation
            float headingDot = Mathf.Abs(Quaternion.Dot(goalNode.rotation, myPlayer.rotation));
            // |Quaternion.Dot| is the cosine of half the angle between the two rotations, so below
            // 0.5 means they differ by more than 120 degrees on any axis.
            if (headingDot < 0.5f)
            {
                carPhysics.UpdateWrongWay(true, goalNode.position);
            }
            else
            {
                carPhysics.UpdateWrongWay(false, Vector3.zero);
            }
            // The radar swings slowly (factor deltaTime*0.7) toward the angle Param2Point computes
            // for goalRadar, or back to 0 when there is no such node.
            float oldangle = driftManager.myRadar.localEulerAngles.z;
            if (goalRadar)
            {
                myParam2Point.calculParam(myPlayer.position, goalRadar.position, myPlayer.eulerAngles.y);
                driftManager.myRadar.localEulerAngles = new Vector3(0, 0, Mathf.LerpAngle(oldangle, -myParam2Point.angleXZ, Time.deltaTime * 0.7f));
            }
            else
            {
                driftManager.myRadar.localEulerAngles = new Vector3(0, 0, Mathf.LerpAngle(oldangle, 0, Time.deltaTime * 0.7f));
            }
        }
    }

    private void MissionFailed(string msg)
    {
        // Stops the music, marks the race decided and hands the message to the mission manager
        // through Config.failedExplication.
        Config.myMissionManager.audioMusic.Stop();
        isFinished = true;
        Config.failedExplication = msg;
        Config.myMissionManager.LostMission();
    }

    private void MissionWaitEnd()
    {
        // A positive score means required points remain; the failure message shows them rounded
        // and space-formatted.
        if (Config.currentScore > 0)
        {
            MissionFailed("漂移点数不足 : <color=orange>" + Utils.FormatSpaceNumber(Mathf.RoundToInt(Config.currentScore)) + "</color> 点数不足");
        }
        else
        {
            MissionOK();
        }
    }

    private void MissionOK()
    {
        Config.currentScore = carPhysics.driftPointTotal;
        // Worked example: with star1 10000, star2 20 and star3 50, 3 stars need at least 15000 and
        // 2 stars need at least 12000. Otherwise the result is 1 star, since reaching here already
        // means at least 10000.
        if (Config.currentScore >= Config.currentMISSION.star1 + Config.currentMISSION.star1 * Config.currentMISSION.star3 / 100)
        {
            Config.winNbStar = 3;
        }
        else if (Config.currentScore >= Config.currentMISSION.star1 + Config.currentMISSION.star1 * Config.currentMISSION.star2 / 100)
        {
            Config.winNbStar = 2;
        }
        else
        {
            Config.winNbStar = 1;
        }

        // The respawn override is optional and is applied only when a transform is assigned.
        if (ForceRespawn)
        {
            Config.ForcePositionCopter = ForceRespawn.position;
            Config.ForceRotationCopter = ForceRespawn.rotation;
        }

        Config.myMissionManager.WinMission();
        Config.myMissionManager.audioMusic.Stop();
    }

    void GetGoalNodeRadar()
    {
        //access if the next node has a next node for the arrow looking
        goalRadar = null;
        // goalRadar is the node two steps past goalNode. It stays null near the end of the chain,
        // because this lookup does not wrap to firstNode.
        Transform nextNodeR = goalNode.GetComponent<TrackNode>().nextNode;
        if (nextNodeR)
        {
            Transform nextNodeR2 = nextNodeR.GetComponent<TrackNode>().nextNode;
            if (nextNodeR2)
            {
                goalRadar = nextNodeR2;
            }
        }
    }
}
