/*
 * Spins the object about its local Y axis at 500 degrees per second, since Start overwrites the
 * inspector's rotationSpeedInit.
 */
using UnityEngine;

public class RotateY : MonoBehaviour {

	Transform thisTransform;
	public float rotationSpeedInit=400f;
	Vector3 rotation;
	// Use this for initialization
	void Start () {
		rotationSpeedInit=500f;   
		rotation=new Vector3(0,rotationSpeedInit,0);  
		thisTransform=transform;
	}
	
	// Update is called once per frame
	void Update () {
		thisTransform.Rotate(rotation*Time.deltaTime);
	}
}
