/*
 * Spins up to three rotor parts for a menu display. transform1 and the optional transform3 turn
 * about local Y at 200 degrees per second times CoefPale1. transform2 turns about local Z at 300
 * times CoefPale2. Each part keeps its other starting angles.
 */
using UnityEngine;

public class RotateHeliMenu : MonoBehaviour {
	float rotateDegree1;
	float rotateDegree2;
	float rotateDegree3;
	Vector3 OriginalRotate1;
	Vector3 OriginalRotate2;
	Vector3 OriginalRotate3=Vector3.zero;
	
	public Transform transform1;
	public Transform transform2;
	public Transform transform3;

	float RotarSpeed1=200;
	float RotarSpeed2=300;
	public float CoefPale1=1;
	public float CoefPale2=1;
	
	// Use this for initialization
	void Start () {
		OriginalRotate1=transform1.localEulerAngles;
		OriginalRotate2=transform2.localEulerAngles;
		rotateDegree1=OriginalRotate1.y;
		// transform3 starts from zero angles rather than its own, because OriginalRotate3 is never
		// read from it.
		rotateDegree3=OriginalRotate3.y;
	}
	
	// Update is called once per frame
	void Update () {
		rotateDegree1+=RotarSpeed1*Time.deltaTime*CoefPale1;
		// Subtracting 360 once keeps each angle small at normal frame times.
		if(rotateDegree1>360){
			rotateDegree1-=360;
		}
		rotateDegree2+=RotarSpeed2*Time.deltaTime*CoefPale2;
		if(rotateDegree2>360){
			rotateDegree2-=360;
		}
		rotateDegree3+=RotarSpeed1*Time.deltaTime*CoefPale1;
		if(rotateDegree3>360){
			rotateDegree3-=360;
		}
		transform1.localRotation=Quaternion.Euler(OriginalRotate1.x, rotateDegree1, OriginalRotate1.z);
		// The negative Z makes the second rotor spin the opposite way.
		transform2.localRotation=Quaternion.Euler(OriginalRotate2.x, OriginalRotate2.y, -rotateDegree2);
		if(transform3){
			transform3.localRotation=Quaternion.Euler(OriginalRotate3.x, rotateDegree3, OriginalRotate3.z);
		}
	}
}
