/*
 * Ladder trigger that reports any layer 8 collider tagged Body to the parent RescueHeli, and keeps
 * Fleches turned to the helicopter's heading.
 */
using UnityEngine;

public class LadderCheck : MonoBehaviour {

	RescueHeli myMission;
	Transform myHeli;
	public Transform Fleches;
	Vector3 arrowsAngles = Vector3.zero;


	void Start () {
		myMission = transform.parent.GetComponent<RescueHeli>();
		myHeli = GameObject.Find("Player").transform;
	}

	void Update () {
		arrowsAngles.y = myHeli.eulerAngles.y;
		Fleches.eulerAngles = arrowsAngles;
	}

	public void OnTriggerEnter(Collider other) {
		if (other.gameObject.layer == 8 && other.CompareTag("Body")) {
			myMission.EnterLadderCheck();
		}
	}
}
