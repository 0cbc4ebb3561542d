// Stand-in for the ad SDK wrapper: no ads are shown here; it prints the ad it would show, and a rewarded video counts as watched at once.
using UnityEngine;

public static class MFADManager {

	public static void ShowOPPO () {
		Debug.Log ("MFADManager: ShowOPPO");
	}

	public static void ShowVIVO () {
		Debug.Log ("MFADManager: ShowVIVO");
	}

	// Assigning the reward callback plays the rewarded video; the callback runs once it has been watched.
	public static System.Action ShowVideo {
		set {
			Debug.Log ("MFADManager: ShowVideo");
			if (value != null)
				value ();
		}
	}
}
