/*
 * Spins the object about direction at speed degrees per second. setSpeed adds its value to
 * initSpeed, so setSpeed(200) gives 1000, while setSpeedAbs sets the speed outright.
 */
using UnityEngine;

public class RotationModel : MonoBehaviour {
	Transform thisTransform;
	public float speed = 1f;
	public float initSpeed = 800f;
	public Vector3 direction=new Vector3(0,1,0);

	// Use this for initialization
	void Awake(){
		thisTransform=transform;
	}
	
	// Update is called once per frame
	void Update () {
		thisTransform.Rotate(direction, speed * Time.deltaTime);
	}

	public void setSpeed(float s){
		speed = initSpeed+s;
	}

	public void setSpeedAbs(float s){
		speed = s;
	}
}
