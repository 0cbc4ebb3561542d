/*
 * A target of the helicopter's rockets (WeaponSystem aims at the nearest one not isDead). A Rocket
 * hitting it destroys it: isDead is set and Config.currentScore counts one more.
 */
using UnityEngine;

public class DemolitionHeliOne : MonoBehaviour {

	public bool isDead;

	void OnCollisionEnter(Collision check) {
		if (check.gameObject.GetComponent<Rocket>() != null) {
			Death();
		}
	}

	void OnTriggerEnter(Collider check) {
		if (check.gameObject.GetComponent<Rocket>() != null) {
			Death();
		}
	}

	void Death() {
		if (isDead)
			return;
		isDead = true;
		Config.currentScore++;
	}
}
