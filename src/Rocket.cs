/*
 * Flies a rocket forward under a rigidbody. Its speed starts at the SetInit value and rises by 30
 * per second up to MAX_VITESSE. It explodes on any collision, on a layer 12 trigger, or when Life
 * runs out. With isTeteChercheuse set, it also turns toward currentTarget each physics step, using
 * Param2Point angles.
 */
using UnityEngine;

public class Rocket : MonoBehaviour {

	Transform thisTransform;
	Rigidbody thisRigidbody;
	float forceZ=30;
	public float MAX_VITESSE=30;
	float vitesseZ;

	public Transform rocketExplosion;

	//chercheuse
	public bool isTeteChercheuse;
	public Transform currentTarget;
	Param2Point myParam2Point;
	public float VitesseChercheuseY=0.08f;
	public float VitesseChercheuseX=0.08f;
	public float Life=4f;

	// Use this for initialization
	void Start () {
		thisTransform=transform;
		thisRigidbody=GetComponent<Rigidbody>();
		myParam2Point=new Param2Point();
	}

	void FixedUpdate () {
		if(isTeteChercheuse){
			myParam2Point.calculParam(thisTransform.position,currentTarget.position,thisTransform.eulerAngles.y);
			//Y
			if(myParam2Point.angleXZ>1){
				// The turn rate scales with current speed, so a faster rocket turns harder. Within
				// ±1 degree no yaw correction is made.
				thisTransform.Rotate(new Vector3(0,(VitesseChercheuseY*Time.fixedDeltaTime)*vitesseZ*1,0));
			}else if(myParam2Point.angleXZ<-1){
				thisTransform.Rotate(new Vector3(0,(-VitesseChercheuseY*Time.fixedDeltaTime)*vitesseZ*1,0));
			}
			
			//X
			float angleX=Utils.Angle180(thisTransform.eulerAngles.x);
			// Pitch always corrects one way or the other, comparing the rocket's pitch in
			// -180..180 with the target's vertical angle.
			if(angleX-myParam2Point.angleXY>0){
				thisTransform.Rotate(new Vector3((-VitesseChercheuseX*Time.fixedDeltaTime)*vitesseZ*1,0,0));
			}else{
				thisTransform.Rotate(new Vector3((VitesseChercheuseX*Time.fixedDeltaTime)*vitesseZ*1,0,0));
			}
		}
		if(vitesseZ<MAX_VITESSE){
			vitesseZ+=forceZ*Time.fixedDeltaTime;
		}
		// Velocity is set directly each step, so gravity and impacts don't bend the path.
		thisRigidbody.velocity=thisTransform.forward*vitesseZ;

		Life-=Time.fixedDeltaTime;
		if(Life<=0){
			Instantiate(rocketExplosion, thisTransform.position, Quaternion.identity);
			Destroy(gameObject);
		}
	}

	void OnCollisionEnter(Collision check){
		Instantiate(rocketExplosion, thisTransform.position, Quaternion.identity);
		Destroy(gameObject);
	}
	
	void OnTriggerEnter(Collider check){
		if(check.gameObject.layer==12){
			Instantiate(rocketExplosion, thisTransform.position, Quaternion.identity);
			Destroy(gameObject);
		}
	}


	public void SetInit(float initSpeed){
		vitesseZ=initSpeed;
		// The cap grows by the launch speed, keeping the same room to accelerate; for example,
		// initSpeed 20 with the default 30 gives a cap of 50.
		MAX_VITESSE+=initSpeed;
	}
}
