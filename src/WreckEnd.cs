/*
 * Counts wrecks delivered to the yard, flagging each CanMagnet once so the parent WreckMain scores
 * it only once.
 */
using UnityEngine;

public class WreckEnd : MonoBehaviour {
	
	WreckMain myMission;
	void Start () {
		myMission =(WreckMain)transform.parent.GetComponent(typeof(WreckMain));
        
    }

	
	void OnTriggerEnter(Collider check){
		if(check.gameObject.layer == 11 && check.gameObject.CompareTag("Aimant")) {
			CanMagnet cm=(CanMagnet)check.gameObject.GetComponent(typeof(CanMagnet));
			// The isInTrash check keeps a wreck that re-enters the trigger from counting twice.
			if(cm != null && !cm.isInTrash) {
				cm.isInTrash=true;
			myMission.OneMoreTrash();
			}
		}
	}

}
