/*
 * Runs a driving mission: while Config.Step is stepInGame and the mission is unfinished, each frame
 * compares the car's adjusted speed with a 100 or 150 km/h limit chosen by isInCity, and damage
 * reported through GetCarDamageFunc also counts. Both violations raise Config.currentScore and
 * share the TimeViolation cooldown. Reaching MaxViolation fails the mission through ManageMission;
 * MissionOK turns the count into stars.
 */
using UnityEngine;

public class DriverMain : MonoBehaviour {


    public bool isFinnished;
    Write myWrite;
    ManageMission manageMission;
    CarPhysics myCar;
    /// <summary>
    /// Cooldown in seconds; GetCarDamage counts a crash only when it is exactly 0.
    /// </summary>
    float waitBeforeNextViolation;
    public float TimeViolation = 3f;
    public int MaxViolation = 8;
    float currentmaxspeedM = 90;

    void Start () {
        myCar = Config.MyPlayer.carPhysics;
        myWrite = (Write)GameObject.Find("Main Camera").GetComponent(typeof(Write));
        manageMission = GameObject.Find("Missions").GetComponent<ManageMission>();
        myWrite.InstructionMsg("Hey, you’re now the official driver of the big boss. Don't commit any violations, don't go too quick or damage the car!", 10.0f, 0.5f);
        myWrite.ecrireTopLeft( "City speed 100 km/h - Otherwise 150 km/h\nGo to the GPS location", 0, true);
        Config.winScore = "0";
        Config.currentScore = 0;
    }

    void OnEnable() {
        Config.MyPlayer.carPhysics.GetCarDamageFunc += GetCarDamage;
    }

    void OnDisable() {
        Config.MyPlayer.carPhysics.GetCarDamageFunc -= GetCarDamage;
    }

    public void GetCarDamage() {
        if(Config.Step == Config.stepInGame && !isFinnished && waitBeforeNextViolation == 0f) {
            waitBeforeNextViolation = TimeViolation;
            Config.currentScore++;
            GetComponent<AudioSource>().PlayDelayed(1f);
        }
    }

    void Update() {

        if(myCar.isInCity) {
            currentmaxspeedM = 100;
        } else {
            currentmaxspeedM = 150;
        }
        // Published every frame, even outside stepInGame or after the mission ends.
        Config.currentScore2 = currentmaxspeedM;

        if(Config.Step != Config.stepInGame || isFinnished) return;

        if(waitBeforeNextViolation > 0) {

            waitBeforeNextViolation -= Time.deltaTime;
            // Clamped to exactly 0 so the equality test in GetCarDamage can pass again.
            if(waitBeforeNextViolation < 0f) waitBeforeNextViolation = 0f;

        } else {
            if(myCar.Speed * Config.SpeedAdjust > currentmaxspeedM) {

                Config.currentScore++;
                GetComponent<AudioSource>().Play();
                waitBeforeNextViolation = TimeViolation;

            }
        }

        // Crash violations from GetCarDamage reach the limit check here, not in that handler.
        if(Config.currentScore >= MaxViolation) {
            missionFailed();
        }
    }

	void missionFailed () {
        isFinnished = true;
        myWrite.hasFailedExplication = true;
        myWrite.failedExplication = "You have committed " + MaxViolation + " violations";
        manageMission.LostMission();
    }

    public void MissionOK() {
        if(Config.Step != Config.stepInGame || isFinnished) return;
        isFinnished = true;

        float currentscore = Config.currentScore;
        // Fewer violations earn more stars: with star3 = 2 and star2 = 5, a score of 3 gives 2
        // stars and 6 gives 1.
        if(currentscore <= Config.currentMISSION.star3) {
            Config.winNbStar = 3;
        }else if(currentscore <= Config.currentMISSION.star2) {
            Config.winNbStar = 2;
        } else {
            Config.winNbStar = 1;
        }
        Config.winScore = currentscore.ToString("F0");
        manageMission.WinMission();
    }

    // This object, with its trigger, is the GPS point: reaching it ends the drive.
    void OnTriggerEnter(Collider check) {
        if(check.gameObject.layer == 8) MissionOK();
    }

}
