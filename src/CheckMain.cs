/*
 * Runs a checkpoint course. Awake resets the shared Config score fields and starts at firstCheck.
 * Each validCheckPoint call, made by the active CheckWarn's trigger, follows nextCheck to move the
 * blinking and the beacon until the last ring ends the run. While Config.Step is stepInGame, Update adds up
 * the elapsed time and publishes it as winScore. With HighSpeed, Update also awards one point at
 * 240, after Start has raised the max speed to 300, and OnDisable restores the saved value. Stars,
 * cone touches and that speed point all raise Config.currentScore. Mission type 33 skips the timer
 * and the time rating, and MissionOK rates it by score instead.
 */
using UnityEngine;


public class CheckMain : MonoBehaviour {

   public CheckWarn firstCheck;
   public string MsgEnd = "Good, you are hired !!";
   public string MsgBegin = "This is time to test your dexterity ! Go through the checkpoints. If you are good, you will be hired !";


   private CheckWarn currentCheck;
   private Clignote myWarn;
   private float mytime = 0;
   private Write myWrite;
   private bool isFinnished;



   //variables for MISSION 33
   private bool isCheckpointMainMission = true;
   private bool isTouchCone = false;
   public bool HighSpeed;
   public Transform ForcePosHeli;
   private bool isReach240 = false;
   /// <summary>
   /// Captured in Start before the cap is raised, so that OnDisable can put the car back to its
   /// former max speed.
   /// </summary>
   private float lastMaxRealSpeed;
   public AudioSource audioStar;
   public bool passFirstCheck;



    void Awake()
   {
        isTouchCone = false;
        isFinnished = false;
        mytime = 0;
        Config.winScore = "0";
        Config.currentScore = 0;

        currentCheck = firstCheck;
        myWarn = (Clignote)GameObject.Find("EndMission").GetComponent(typeof(Clignote));
        myWrite = (Write)GameObject.Find("Main Camera").GetComponent(typeof(Write));
    }
    void OnDisable()
    {
        if (HighSpeed)
        {
            Config.MyPlayer.carPhysics.SetRealMaxspeed(lastMaxRealSpeed);
        }
    }
    void Start()
   {
       currentCheck.startClignote();
       myWrite.changeBeacon(currentCheck.transform);
       if (Config.currentMISSION.Type == Config.typeTutorial)
       {
           isCheckpointMainMission = false;
       }
       else
       {
           myWrite.InstructionMsg(MsgBegin, 10, 0.5f);
       }
      myWrite.ecrireTopLeft("Finish the slalom",0,true);


        if (HighSpeed)
        {
            // Saved before the override, because SetRealMaxspeed(300) replaces it.
            lastMaxRealSpeed = Config.MyPlayer.carPhysics.GetRealMaxspeed();
            Config.MyPlayer.carPhysics.SetRealMaxspeed(300);
        }
       
    }

    void Update()
    {
        if (isCheckpointMainMission && Config.Step == Config.stepInGame && !isFinnished)
        {
            mytime += Time.deltaTime;
            // Republished every frame with one decimal, so 12.34 s shows as "12.3".
            Config.winScore = mytime.ToString("F1");
        }

        // isReach240 makes this fire once per run, even if the speed stays above 240.
        if (HighSpeed && !isReach240 && Config.MyPlayer.carPhysics.Speed * Config.SpeedAdjust >= 240)
        {
            ReachSpeed();
        }
    }

    public void TouchCone()
    {
        Config.currentScore++;
        isTouchCone = true;
    }

    public void getStar()
    {
        audioStar.Play();
        Config.currentScore++;
    }
    private void ReachSpeed()
    {
        isReach240 = true;
        Config.currentScore++;
        audioStar.Play();
    }
    public void validCheckPoint()
    {
        // Rings passed outside stepInGame are ignored, so the chain does not advance then.
        if (Config.Step != Config.stepInGame)
            return;

        passFirstCheck = true;
        // Passing true hides the ring just passed, so only the next one remains to be found.
        currentCheck.stopClignote(true);

     

        if (currentCheck.nextCheck != null)
        {
            GetComponent<AudioSource>().Play();
            currentCheck = currentCheck.nextCheck;
            currentCheck.startClignote();
            myWrite.changeBeacon(currentCheck.transform);

           
        }
        else
        {
          myWarn.setWarning(true);
           isFinnished = true;
           GetComponent<AudioSource>().Play();
           myWrite.ecrireTopLeft(MsgEnd, 2, false);


         if (isCheckpointMainMission)
         {

             // Rounds to one decimal: 45.26 becomes 452.6, which rounds to 453 and gives 45.3.
             float score_final = Mathf.Round(mytime * 10f) / 10f;


             // Three stars need a time within star2 plus either no cone touched or 240 reached.
             // For example, with star2 at 60 and a 58.0 run that touched a cone without reaching
             // 240, the run gets two stars, and anything slower than star2 gets one.
             if ((!isTouchCone || isReach240) && score_final <= Config.currentMISSION.star2)
             {
                    Config.winNbStar = 3;
             }
             else if (score_final <= Config.currentMISSION.star2)
             {
                 Config.winNbStar = 2;
             }
             else
             {
                 Config.winNbStar = 1;
             }
             Config.winScore = score_final.ToString("F1");

             // Only applied when a transform is assigned, otherwise the copter position is left as
             // it was.
             if (ForcePosHeli)
             {
                 Config.ForcePositionCopter = ForcePosHeli.position;
                 Config.ForceRotationCopter = ForcePosHeli.rotation;
             }
             // The last ring ends the run with the rating above.
             Config.myMissionManager.WinMission();
         }
        }
    }

    public void MissionOK()
    {
        isFinnished = true;

        // Compares the point count with the thresholds. For example, with star3 at 5 and star2 at
        // 3, a score of 4 gives two stars.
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

}
