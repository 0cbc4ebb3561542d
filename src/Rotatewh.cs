/*
 * Copies the world rotation of wh onto this object every frame.
 */
using UnityEngine;

public class Rotatewh : MonoBehaviour {
	public Transform wh;
	Transform thisT;
	// Use this for initialization
	void Awake () {
		thisT=transform;
	}

	void Update () {
		thisT.eulerAngles=wh.eulerAngles;
	}
}
