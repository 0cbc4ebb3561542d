/*
 * Plays the phone animation on start, its audio after 1 s, and a cross-fade to waiting after 25 s.
 */
using UnityEngine;

public class ManAnim : MonoBehaviour {

	void Start () {
		GetComponent<Animator>().Play("phonelong");
		Invoke ("AudioPhone", 1f);
		Invoke ("AnimWaiting", 25);
	}

	void AudioPhone() {
		if (GetComponent<AudioSource>() ) GetComponent<AudioSource>().Play();
	}

	void AnimWaiting() {
		GetComponent<Animator>().CrossFade("waiting", 0.03f);
	}
}
