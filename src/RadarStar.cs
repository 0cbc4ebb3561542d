/*
 * A collectible chase star: when a layer 8 object touches it, it hides and calls getStar on the
 * parent's RadarMain, so it must sit under that mission.
 */
using UnityEngine;

public class RadarStar : MonoBehaviour {

	RadarMain myMission;

	// Use this for initialization
	void Start () {
		myMission=(RadarMain)transform.parent.GetComponent(typeof(RadarMain));
	}
	
	void OnTriggerEnter(Collider check){
		if(check.gameObject.layer==8){
			gameObject.SetActive(false);
			myMission.getStar();
		}
	}
}
