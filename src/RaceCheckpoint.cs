/*
 * Runs a checkpoint race against computer cars: the player drives through a linked chain of
 * CheckWarn checkpoints for several laps, while a live placing is worked out each frame from how
 * many computer cars are ahead. Awake resets the shared Config scores and caches the scene
 * objects, and Start lights the first checkpoint and points the beacon at it. validCheckPoint,
 * called from outside when the player reaches the lit checkpoint, moves along the chain, wraps to
 * a new lap or ends the race. Update and validCheckPoint act only while Config.Step is stepInGame.
 */
using UnityEngine;

public class RaceCheckpoint : MonoBehaviour {

	public CheckWarn firstCheck;
	CheckWarn currentCheck;

	Write myWrite;
	public AICarController[] AIcars;
	Transform myPlayer;
	AudioSource myAudioOk;
	ManageMission manageMission;

	public Transform ForcePosHeli;

	void Awake(){
		Config.winScore="0";
		Config.currentScore=0;
		Config.currentScore2=4;
		currentCheck=firstCheck;
		myWrite=(Write)GameObject.Find("Main Camera").GetComponent(typeof(Write));
		manageMission=GameObject.Find("Missions").GetComponent<ManageMission>();
		myPlayer=Config.MyPlayer.transform;
		myAudioOk=GetComponent<AudioSource>();
	}

	void Start () {
		currentCheck.startClignote();
		myWrite.ecrireTopLeft("Don't miss the checkpoints",0,true);
		myWrite.changeBeacon(currentCheck.transform);
	}

	bool destroyOnce;
	public GameObject HideDecor;
	void Update () {
		if(Config.Step!=Config.stepInGame){
			return;
		}
		if(!destroyOnce){
			destroyOnce=true;
			if(HideDecor){
				Destroy(HideDecor,5);
			}
		}
		// The placing counts cars that already passed this checkpoint this lap, plus cars still
		// heading to it that are nearer to it than the player. A car counts as heading to it if it
		// passed the previous checkpoint, or if there is no previous one. The player's place is
		// that count plus one; for example, 1 car passed and 1 car closer gives place 3.
		int nbCloser=0;
		float playerDist=Utils.DistanceFast(myPlayer.position,currentCheck.transform.position);
		bool allAIFinnished=true;
		foreach(AICarController myAi in AIcars){
			if(!myAi.IsFinnished){
				allAIFinnished=false;
			}
			if(!currentCheck.AIPassCheckByTour.Contains(myAi)){
				if(currentCheck.previousCheck==null || currentCheck.previousCheck.AIPassCheckByTour.Contains(myAi)){
					float aiDist=Utils.DistanceFast(myAi.transform.position,currentCheck.transform.position);
					if(aiDist<playerDist){
						nbCloser++;
					}
				}
			}
		}
		Config.currentScore2=currentCheck.AIPassCheckByTour.Count+nbCloser+1;
		// The race is lost as soon as every computer car has finished, since the player has not
		// yet crossed the last checkpoint.
		if(allAIFinnished){
			missionFailed();
		}
	}

	public void validCheckPoint(){
		if(Config.Step!=Config.stepInGame){
			return;
		}
		currentCheck.stopClignote(false);
		if(currentCheck.nextCheck!=null){
			myAudioOk.Play();
			currentCheck=currentCheck.nextCheck;
			currentCheck.startClignote();
			myWrite.changeBeacon(currentCheck.transform);
		}else{
			// currentScore counts completed laps from 0, so with opt1 = 3 the chain wraps after
			// laps 1 and 2, and the third completion ends the race.
			if(Config.currentScore<Config.currentMISSION.opt1-1){
				myAudioOk.Play();
				currentCheck=firstCheck;
				currentCheck.startClignote();
				myWrite.changeBeacon(currentCheck.transform);
				Config.currentScore+=1;
			}else{
				// The final place starts at opt2 and drops by one for each car still racing; for
				// example, opt2 = 5 with 2 unfinished cars gives place 3. A lower place is better,
				// so the star tests use <=.
				int posPlayer = (int)Config.currentMISSION.opt2;
				foreach(AICarController myAi in AIcars){
					if(!myAi.IsFinnished){
						posPlayer--;
					}
				}
				if(posPlayer<=Config.currentMISSION.star3){
					Config.winNbStar=3;
				}else if(posPlayer<=Config.currentMISSION.star2){
					Config.winNbStar=2;
				}else{
					Config.winNbStar=1;
				}
				if(ForcePosHeli){
					Config.ForcePositionCopter=ForcePosHeli.position;
					Config.ForceRotationCopter=ForcePosHeli.rotation;
				}
				Config.winScore=posPlayer.ToString();
				manageMission.WinMission();
			}
		}
	}




	void missionFailed(){
		myWrite.hasFailedExplication=true;
		myWrite.failedExplication="You lost the race";
		manageMission.LostMission();
	}

}
