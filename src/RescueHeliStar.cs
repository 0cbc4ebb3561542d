using UnityEngine;

public class RescueHeliStar : MonoBehaviour {

	RescueHeli myMission;

	// Use this for initialization
	void Start () {
		myMission=(RescueHeli)transform.parent.GetComponent(typeof(RescueHeli));
	}
	
	void OnTriggerEnter(Collider check){
		if(check.gameObject.layer==8){
			gameObject.SetActive(false);
			myMission.getStar();
		}
	}
}
