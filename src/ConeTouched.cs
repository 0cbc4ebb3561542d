/*
 * Reports a cone hit to the CheckMain component on the "Mission" object, but only while the game
 * is in its in-game step.
 */
using UnityEngine;

public class ConeTouched : MonoBehaviour {

	private CheckMain myCheckmain;




	void Awake(){
		myCheckmain = (CheckMain)GameObject.Find("Mission").GetComponent(typeof(CheckMain));
	}



	void OnTriggerEnter(Collider check){
		if (Config.Step != Config.stepInGame) {
			return;
		}
		// Only colliders on layer 8 count, so any other object entering the trigger is ignored.
		if(check.gameObject.layer == 8){
			myCheckmain.TouchCone();
		}
	}


}
