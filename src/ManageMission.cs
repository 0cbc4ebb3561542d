/*
 * Runs the mission lifecycle by switching Config.Step and Config.MissionStep and toggling
 * Config.AllControl and Config.showGUI. PreLaunchMission freezes play, and one second later
 * LaunchLoadingMission shows the loading box. onClickLaunchMission then places the player at the
 * mission start, spawns the mission prefab and applies its settings through SetupMission.
 * WinMission and LostMission end play. The end buttons either retry, which clears and reloads, or
 * return to free roam through ClearMission and SpawnCar. Stars per mission are read from
 * PlayerPrefs into tabStar, and a separate refuel flow reuses the loading box.
 */
using System;
using  UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;
using Random = UnityEngine.Random;

public class ManageMission : MonoBehaviour
{

    /// <summary>
    /// Mission spots found among this object's children in Awake; spawn searches and ID lookups run
    /// over this array.
    /// </summary>
    private StartMission[] allMission;
    public Material StarOn, StarOff;

    LoadingMissionGui myLoadingMissionGui;
    WinGui myWinGui;
    LostGui myLostGui;
	MissionsGui myMissions;
    public StartMission currentMissionStart;
    private Quaternion lastRot;
    private Vector3 lastPos;
    MapGui myMap;
    StarsMain starsMain;
    /// <summary>
    /// Stars per mission, indexed like Config.AllMissions.
    /// </summary>
    public int[] tabStar;
	public StartMission TutorialMission;
	
	CameraMove myCam;
	
	public GameObject NoFuelObj;
	
	public int nbMissionFinished;
	
	public AudioSource audioMusic;

    /// <summary>
    /// Debug switches: DirectLaunch starts TestMission at once without instantiating a prefab, and
    /// DirectWin or DirectLost ends it after five seconds.
    /// </summary>
    [Header("DEBUG")]
    public bool DirectLaunch;
    public StartMission TestMission;
    public bool DontSpawnMission;
    public bool DirectWin;
    public bool DirectLost;
    public bool DontSpawnCarPos;
	
	private GameObject TrafficCars;
	
	AudioSource audioClic;
	private void Awake()
    {
		Config.myMissionManager=this;
		
		audioClic = GameObject.Find("ClicButton").GetComponent<AudioSource>();
		
		
        myMap = GameObject.Find("MapButton").GetComponent<MapGui>();
        allMission = GetComponentsInChildren<StartMission>();
        myLoadingMissionGui = GameObject.Find("LoadingMissionBox").GetComponent<LoadingMissionGui>();
        myWinGui = GameObject.Find("WinBox").GetComponent<WinGui>();
        myLostGui = GameObject.Find("LostBox").GetComponent<LostGui>();
		myMissions = GameObject.Find("MissionsBox").GetComponent<MissionsGui>();
        starsMain = GameObject.Find("MainStars").GetComponent<StarsMain>();
        myCam = Camera.main.GetComponent<CameraMove>();
        // Sized from Config.AllMissions, so that list must already be filled when Awake runs.
        tabStar = new int[Config.AllMissions.Count];
		SetStarTab();
    }//ENd awake	

    void Start()
	{
		TrafficCars = GameObject.Find("TrafficCarsContainer");
        if (DirectLaunch)
        {
            currentMissionStart = TestMission;
            int posmission = Utils.MissionGetPosFromId(currentMissionStart.ID);
            Config.currentMISSION = Config.AllMissions[posmission];

            if (DirectWin)
                Invoke("WinMission", 5);
            if (DirectLost)
                Invoke("LostMission", 5);

            onClickLaunchMission();
        }
        else
        {
            if (!DontSpawnCarPos && !DontSpawnMission)
            {
                SpawnCar(null, false);
            }
        }
    }

    private void SetStarTab()
    {
		nbMissionFinished=0;
        for (int i = 0; i < Config.AllMissions.Count; i++)
        {
            // Missing keys read as 0 stars. Example: stored stars 3, 0 and 1 give tabStar {3,0,1}
            // and nbMissionFinished 2.
            int star = PlayerPrefs.GetInt("mission_" + Config.AllMissions[i].Id, 0);
            tabStar[i] = star;
			if(star>0)
				nbMissionFinished++;
        }

    }

    public StartMission GetStartMissionFromSpotId(int spot)
    {
        foreach (StartMission s in allMission)
        {
            if (s.ID == spot)
                return s;
        }
        // When no ID matches, the first spot is returned; with no spots at all this throws.
        return allMission[0];
    }


    public void PreLaunchMission(StartMission thisMission, int initMissionID)
    {
        Config.MyPlayer.GetComponent<Rigidbody>().drag = 0.5f;
        Config.AllControl.SetActive(false);
        Config.showGUI = false;
        Config.MissionStep = Config.mstepLoading;
        Config.Step = Config.stepLoadingMission;
        GetComponent<AudioSource>().Play();
        currentMissionStart = thisMission;
        // initMissionID is one-based: ID 1 selects AllMissions[0].
        Config.currentMISSION = Config.AllMissions[initMissionID - 1];
        Config.MyPlayer.playerMove.Reset(false);
        // The loading box appears one second later; onClickAbortMission cancels this pending call
        // if the player backs out.
        Invoke("LaunchLoadingMission", 1);
        lastRot = Config.MyPlayer.transform.rotation;
        lastPos = Config.MyPlayer.transform.position;
    }

    void LaunchLoadingMission()
    {
        Config.MyPlayer.carPhysics.ResetPhysics();


        // Saved again after the physics reset, overwriting the values from PreLaunchMission;
        // RetryMission also comes through here.
        lastRot = Config.MyPlayer.transform.rotation;
        lastPos = Config.MyPlayer.transform.position;

        myLoadingMissionGui.showLoadingMission(true, 0);
    }
    public void onClickLaunchMission()
    {
        
        Config.MyPlayer.transform.rotation = currentMissionStart.SpawnStart.rotation;
        Config.MyPlayer.transform.position = currentMissionStart.SpawnStart.position;
		
		Camera.main.GetComponent<CameraMove>().currentHeight = currentMissionStart.SpawnStart.position.y + 10;
		
		Config.refreshObjectQualityTime = 999;
        myLoadingMissionGui.showLoadingMission(false, 0);
        ActiveAllMissions(false);
        Config.Step = Config.stepInGameButNotReady;
        Config.MissionStep = Config.mstepInGame;
        Config.AllControl.SetActive(true);
        Config.showGUI = true;
		
		if(!DirectLaunch)
		{			
			// Renamed without the clone suffix so ClearMission can find and destroy it by the same
			// name.
			GameObject ClonedMission = (GameObject)Instantiate(Resources.Load("mission/M" + Config.currentMISSION.spotId + "-prefab"));
        	ClonedMission.name = "M" + Config.currentMISSION.spotId + "-prefab";
		}
		SetupMission(true);			
		myMap.isActive=false;
	}

    public void onClickAbortMission()
    {
        // Three cases. While still loading, cancel the pending call and respawn at the nearest
        // spot. During a mission, respawn at its spot and tear it down. Otherwise, just respawn
        // nearby.
        if (Config.Step == Config.stepLoadingMission)
        {
            // CancelInvoke without arguments cancels every pending Invoke on this component,
            // including the debug win or loss timers.
            CancelInvoke();
            SpawnCar(null, false);
            myLoadingMissionGui.showLoadingMission(false, 0);
            return;
        }
        if (Config.MissionStep != Config.mstepNone)
        {
            SpawnCar(currentMissionStart, false);

            ClearMission();
        }
        else
        {
			SpawnCar(null,false);
        }
    }

    private void ClearMission()
    {
        //EVERYTHING IS DESTROYED
        SetupMission(false);
        // Relies on the name set in onClickLaunchMission.
        Destroy(GameObject.Find("M" + Config.currentMISSION.spotId + "-prefab"));
		myMap.isActive=true;	
    }

    public void SpawnCar(StartMission spawn, bool spawnLastPos)
    {
        // Placement priority: the saved last position, then the given mission's respawn point,
        // then the nearest spot.
        if (spawnLastPos)
        {
            Config.MyPlayer.transform.rotation = lastRot;
            Config.MyPlayer.transform.position = lastPos;
			Camera.main.GetComponent<CameraMove>().currentHeight = lastPos.y + 20;
        }
        else if (spawn)
        {
            Config.MyPlayer.transform.rotation = spawn.ReSpawn.rotation;
            Config.MyPlayer.transform.position = spawn.ReSpawn.position;
			Camera.main.GetComponent<CameraMove>().currentHeight = spawn.ReSpawn.position.y + 20;
        }
        else //SEARCH THE NEAREST SPOT
        {
            // Starts at 10000, so if no spot is closer than that by DistanceFast, the first
            // mission's spot is used.
            float dist = 10000;
            Transform trSpot = allMission[0].ReSpawn;
            foreach (StartMission m in allMission)
            {
                float spotDist = Utils.DistanceFast(Config.MyPlayer.transform.position, m.ReSpawn.position);
                if (spotDist < dist)
                {
                    dist = spotDist;
                    trSpot = m.ReSpawn;
                }
            }
            Config.MyPlayer.transform.rotation = trSpot.rotation;
            Config.MyPlayer.transform.position = trSpot.position;
			Camera.main.GetComponent<CameraMove>().currentHeight = trSpot.position.y + 20;
        }
		
		// Every path ends in free roam: not-ready step, no mission, stars refreshed, controls
		// shown and the rigidbody stopped.
		Config.refreshObjectQualityTime = 999;
		Config.Step = Config.stepInGameButNotReady;
        Config.MissionStep=Config.mstepNone;
        ActiveAllMissions(true);
        Config.MyPlayer.playerMove.Reset(false);
        Config.AllControl.SetActive(true);
        Config.showGUI = true;
        Config.MyPlayer.GetComponent<Rigidbody>().velocity = Vector3.zero;
        Config.MyPlayer.GetComponent<Rigidbody>().angularVelocity = Vector3.zero;
    }

    public void WinMission()
    {
        Config.Step = Config.stepWinMission;
        Config.MissionStep = Config.mstepEnd;
        myWinGui.showWin(true);
        Config.MyPlayer.playerMove.Reset(true);
        Config.AllControl.SetActive(false);
        Config.showGUI = false;
        Config.MyPlayer.GetComponent<Rigidbody>().drag = 0.5f;
    }

    public void onClickWinEndMission()
    {
        Config.MyPlayer.carPhysics.ResetPhysics();
        myWinGui.showWin(false);
        ClearMission();
        Config.Step = Config.stepInGameButNotReady;
        Config.MissionStep = Config.mstepNone;
        ActiveAllMissions(true);
        Config.AllControl.SetActive(true);
        Config.showGUI = true;
		
	// A zero vector and the identity rotation mean no forced placement; each override is applied
	// once and then cleared.
	if(Config.ForcePositionCopter!=Vector3.zero)
	{
		Config.MyPlayer.transform.position=Config.ForcePositionCopter;
		Camera.main.GetComponent<CameraMove>().currentHeight = Config.MyPlayer.transform.position.y + 30;
		Config.ForcePositionCopter=Vector3.zero;
	}
	if(Config.ForceRotationCopter!=Quaternion.identity)
	{
		Config.MyPlayer.transform.rotation=Config.ForceRotationCopter;
		Config.ForceRotationCopter=Quaternion.identity;
	}
	Config.refreshObjectQualityTime = 999;
	// After a win the mission list opens, which hides the controls again.
	onClickMissionsShow();
			
    }


    public void LostMission()
    {
        Config.MyPlayer.GetComponent<Rigidbody>().drag = 0.5f;
        // MissionStep is left unchanged, which onClickLostEndRetry uses to choose between a retry
        // and a respawn.
        Config.Step = Config.stepFinFailed;
        Config.AllControl.SetActive(false);
        Config.showGUI = false;
        Config.MyPlayer.playerMove.Reset(false);
        myLostGui.showLost(true);
    }

    public void onClickLostEndRetry()
    {
        Config.MyPlayer.carPhysics.ResetPhysics();
        myLostGui.showLost(false);

        if (Config.MissionStep != Config.mstepNone)
        {
            RetryMission();
        }
        else
        {
        	SpawnCar(null,false);
        }
    }
	
    public void onClickRetryingMission()
    {
		Config.AllControl.SetActive(false);
        Config.showGUI = false;
		
        Config.MyPlayer.carPhysics.ResetPhysics();
        Config.MyPlayer.playerMove.Reset(false);
        RetryMission();
    }

    public void onClickLostEndAbort()
    {
        Config.MyPlayer.carPhysics.ResetPhysics();
        myLostGui.showLost(false);
        onClickAbortMission();
    }

    public void onClickRetryMission()
    {
        Config.MyPlayer.carPhysics.ResetPhysics();
        myWinGui.showWin(false);
        RetryMission();
    }

    void RetryMission()
    {
        // Reloads without the one-second delay of PreLaunchMission, and LaunchLoadingMission
        // re-saves the current position.
        ClearMission();
		Config.MissionStep=Config.mstepLoading;
        Config.Step = Config.stepLoadingMission;
        LaunchLoadingMission();
    }

    public void LoadingRefuel()
    {
        Config.AllControl.SetActive(false);
        Config.showGUI = false;
        Config.Step = Config.stepRefuel;
        Config.MyPlayer.playerMove.Reset(false);
        Config.AllControl.SetActive(false);
        Config.MyPlayer.GetComponent<Rigidbody>().drag = 0.5f;
        Instantiate(NoFuelObj);
        // A drifting car gets a longer wait, 3.5 instead of 1.8 seconds, before the refuel box
        // opens.
        if (Config.MyPlayer.carPhysics.isDrifting)
            Invoke("LoadingFuelStart", 3.5f);
        else
            Invoke("LoadingFuelStart", 1.8f);
    }

    private void LoadingFuelStart()
    {
        // Mode 1 is the refuel variant of the loading box; mission loading uses 0.
        myLoadingMissionGui.showLoadingMission(true, 1);
    }

    public void onClickLoadingRefuelEnd()
    {
        myLoadingMissionGui.showLoadingMission(false, 1);

        Config.Step = Config.stepInGameButNotReady;
        Config.MissionStep = Config.mstepNone;
        Config.AllControl.SetActive(true);
        Config.showGUI = true;
    }
	
	public void onClickMissionsShow()
	{
		audioClic.Play();
		
		Config.Step = Config.stepShowMissions;
		Config.AllControl.SetActive(false);
		myMissions.showMissions(true);
		MFADManager.ShowOPPO();
		MFADManager.ShowVIVO();
	}
	
	public void onClickMissionsHide()
	{
		audioClic.Play();
		
		Config.Step = Config.stepInGameButNotReady;
		Config.AllControl.SetActive(true);
		myMissions.showMissions(false);
	}

    void ActiveAllMissions(bool yes)
    {
        if (yes)
        {
            // Stars are re-read from PlayerPrefs before the markers come back, so newly stored
            // results show.
            SetStarTab();
        }
        starsMain.ActiveAllStars(yes);
    }
	
	
	/// <summary>
	/// Max speed is captured at setup and restored at teardown. A second setup without a teardown
	/// in between would overwrite it, so the two calls must alternate.
	/// </summary>
	float old_speed;
	private void SetupMission(bool setup)
	{
		if(setup)
		{
			old_speed=Config.MyPlayer.carPhysics.GetMaxspeed();
			// Traffic follows the mission's flag and is always switched back on at teardown.
			TrafficCars.SetActive(Config.currentMISSION.traffic);
			if(currentMissionStart.HideObject_M!=null)
			{
				foreach(GameObject g in currentMissionStart.HideObject_M)
				{
					g.SetActive(false);
				}
			}
			// A zero Speed_M or CamAngleY means the mission keeps the default, and teardown then
			// skips the matching restore; a changed camera angle is reset to 8.
			if(currentMissionStart.Speed_M!=0)
			{
				Config.MyPlayer.carPhysics.SetMaxspeed(currentMissionStart.Speed_M);
			}
			
			if(currentMissionStart.CamAngleY!=0)
			{
				        myCam.AngleDefault= currentMissionStart.CamAngleY;
			}
			
		}
		else
		{
			if(currentMissionStart.HideObject_M!=null)
			{
				foreach(GameObject g in currentMissionStart.HideObject_M)
				{
					g.SetActive(true);
				}
			}
			
			if(currentMissionStart.Speed_M!=0)
			{
				Config.MyPlayer.carPhysics.SetMaxspeed(old_speed);
			}
			TrafficCars.SetActive(true);
			
			if(currentMissionStart.CamAngleY!=0)
			{
				myCam.AngleDefault=8;
			}
			
			audioMusic.Stop();
		}
	}

}
