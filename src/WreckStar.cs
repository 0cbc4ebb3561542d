/*
 * A collectible star: a layer-8 collider hides it and adds one to the mission score.
 */
using UnityEngine;

public class WreckStar : MonoBehaviour {
	
	WreckMain myMission;
	// Use this for initialization
	void Start () {
		myMission=(WreckMain)transform.parent.GetComponent(typeof(WreckMain));
        
    }
	
	void OnTriggerEnter(Collider check){
		if(check.gameObject.layer == 8){
			gameObject.SetActive(false);
			myMission.getStar();
		}
	}
}
