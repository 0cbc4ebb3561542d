/*
 * Forwards each physics frame of contact with a layer 8 object to RadarMain.currentlyCollide, but
 * only while Config.Step is stepInGame or stepInGameButNotReady.
 */
using UnityEngine;

public class RadarCollide : MonoBehaviour {

	public RadarMain myMission;
	// Use this for initialization
	void Start () {
	
	}

	void OnCollisionStay(Collision check){
		if(Config.Step!=Config.stepInGame && Config.Step!=Config.stepInGameButNotReady){
			return;
		}
		if(check.gameObject.layer==8){
			myMission.currentlyCollide();
		}
	}
}
