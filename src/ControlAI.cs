/*
 * Wakes inactive AI objects when the player comes near and schedules active ones for removal once
 * they are far behind. Every AI is disabled in Start, and Update then checks each entry every
 * frame.
 */
using UnityEngine;

public class ControlAI : MonoBehaviour {

	public AIMain[] allAI;

	private Transform myPlayer;
	
	void Awake(){
		// Needs a scene object named "Player" when this component wakes.
		myPlayer = GameObject.Find("Player").transform;
	}

	void Start () {
		for (int a = 0; a < allAI.Length; a++) {
			allAI[a].gameObject.SetActive(false);
		}
	}
	

	void Update () {
		for (int a = 0; a < allAI.Length; a++) {
			// Destroyed objects compare equal to null under Unity's == operator, so entries
			// removed by the Destroy call below are skipped.
			if(allAI[a] == null) continue;
			if (!allAI[a].gameObject.activeSelf) {
				// An AI wakes once the player is closer than that AI's own waitBeginDist.
				if(Utils.DistanceFast(myPlayer.position , allAI[a].transform.position) < allAI[a].waitBeginDist){
					allAI[a].gameObject.SetActive(true);
				}
			}else{

				// Once AnglePlayer exceeds 120 the object is scheduled for destruction 5 seconds
				// later.
				if(allAI[a].AnglePlayer>120){
						Destroy(allAI[a].gameObject,5);
					
				}

			}
		
		}
	}
}
