/*
 * Spins this transform around its local X axis at rotationSpeed degrees per second.
 */
using UnityEngine;

public class HeliRotateX : MonoBehaviour
{
	
	Transform thisTransform;
	
	public float rotationSpeedInit = 400.0f;	
	public float rotationSpeed = 400.0f;	
	
	
	void Start() {
		thisTransform = transform;
		setSpeed (0.0f);
	}
	
	
	void Update () {
		thisTransform.Rotate(new Vector3(rotationSpeed * Time.deltaTime,0,0));
	}

	public void setSpeed(float throttle){
		// Throttle 1 gives 400 + 200 = 600 degrees per second with the defaults.
		rotationSpeed = rotationSpeedInit + throttle * 200;
	}

    public float getSpeed()
    {
	return rotationSpeed;
    }

	public void setSpeedAbs(float speed){
		rotationSpeed = speed;
    }
}
