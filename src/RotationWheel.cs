/*
 * Turns the object about its local X axis at a fixed 60 degrees per second.
 */
using UnityEngine;

public class RotationWheel : MonoBehaviour {
	Transform thisTransform;
	float speed=60;
	Vector3 direction=new Vector3(1,0,0);
	// Use this for initialization
	void Awake(){
		thisTransform=transform;
	}
	
	// Update is called once per frame
	void Update () {
		thisTransform.Rotate(direction, speed * Time.deltaTime);
	}
}
