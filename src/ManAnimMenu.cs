/*
 * Only when Utils.nbRandom(4) returns 1, starts the phone animation after 2 s and waiting after 27
 * s.
 */
using UnityEngine;

public class ManAnimMenu : MonoBehaviour {

	void Awake () {
		if (Utils.nbRandom (4) == 1) {
			Invoke ("AnimPhone", 2f);
			Invoke ("AnimWaiting", 27);
		}
	}

	void AnimWaiting() {
		GetComponent<Animator>().CrossFade("waiting", 0.03f);
	}

	void AnimPhone() {
		GetComponent<Animator>().CrossFade("phonelong", 0.03f);
	}

}
