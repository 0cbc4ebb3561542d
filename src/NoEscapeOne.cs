/*
 * A car that the helicopter must stop with its rockets (WeaponSystem aims at the nearest one not
 * isDead). A Rocket hitting it destroys it: isDead is set, Config.currentScore counts one more, and
 * the car's AIMain, if it drives one, stops.
 */
using UnityEngine;

public class NoEscapeOne : MonoBehaviour {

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
		AIMain myCar = GetComponent<AIMain>();
		if (myCar != null) {
			myCar.ForceFinnish();
		}
	}
}
