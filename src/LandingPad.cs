/*
 * The landing pad of a helicopter mission, on its "EndMission" object beside the Clignote that the
 * mission sets blinking when it asks the player to land there (RescueHeli, TempestMain, WreckMain,
 * CheckMain for the tutorial). While it blinks, the helicopter (layer 8) resting on the ground in
 * its trigger ends the mission: the mission on its parent rates the run (MissionOK) and
 * ManageMission shows the win.
 */
using UnityEngine;

public class LandingPad : MonoBehaviour {

	Clignote myWarn;
	HelicopterController myHeli;
	bool isDone;

	void Awake() {
		myWarn = GetComponent<Clignote>();
		myHeli = GameObject.Find("Player").GetComponent<HelicopterController>();
	}

	void OnTriggerStay(Collider other) {
		if (isDone || !myWarn.isWarning || other.gameObject.layer != 8 || !myHeli.IsOnGround)
			return;
		isDone = true;
		transform.parent.SendMessage("MissionOK");
		Config.myMissionManager.WinMission();
	}
}
