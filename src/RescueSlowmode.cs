/*
 * The zone round the person to rescue, child of the ladder rescue (RescueHeli): the helicopter
 * (layer 8) flying in brings the mission to its ladder phase (EnterSlowMode), as TempestSlowmode
 * and WreckSlowmode do for theirs.
 */
using UnityEngine;

public class RescueSlowmode : MonoBehaviour {

	public void OnTriggerEnter(Collider other) {
		if (other.gameObject.layer == 8) {
			transform.parent.GetComponent<RescueHeli>().EnterSlowMode();
		}
	}
}
