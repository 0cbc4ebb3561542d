/*
 * Marks a slow-mode zone; nbCol counts layer-8 colliders inside so slow mode ends only when the
 * last leaves.
 */
using UnityEngine;

public class WreckSlowmode : MonoBehaviour {

	public int ID;

	WreckMain myMission;
	int nbCol=0;
	void Start () {
		myMission=transform.parent.GetComponent<WreckMain>();
	}
	
	public void OnTriggerEnter(Collider other){
		if(other.gameObject.layer==8){
			nbCol++;
			myMission.EnterSlowMode(ID);
		}
	}
	
	public void OnTriggerExit(Collider other){
		if(other.gameObject.layer==8){
			nbCol--;
			if(nbCol<=0){
				myMission.ExitSlowMode();
				nbCol=0;
			}
		}
	}
}
