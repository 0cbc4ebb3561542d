/*
 * Spins whichever of three menu cars SetCarActive chose, about Y at rotationSpeedInit degrees per
 * second.
 */
using UnityEngine;

public class RotateYMenu : MonoBehaviour {

	Transform thisTransform;
	public float rotationSpeedInit=30f;
	Vector3 rotation;

	public Transform Car1;
	public Transform Car2;
	public Transform Car3;

	// Use this for initialization
	void Start () {
		rotation=new Vector3(0,rotationSpeedInit,0);  
	}
	
	// Update is called once per frame
	void Update () {
		// SetCarActive must run before the first Update, because thisTransform starts unset.
		// Indexes other than 0, 1 and 2 keep the current car.
		thisTransform.Rotate(rotation*Time.deltaTime);
	}

	public void SetCarActive(int i){
		if(i==0){
			thisTransform=Car1;
		}else if(i==1){
			thisTransform=Car2;
		}else if(i==2){
			thisTransform=Car3;
		}
	}
}
