/*
 * Pushes the player back at a boundary: while a layer 8 object stays in the trigger, each physics
 * step adds an acceleration of X*force and Z*force to the Player rigidbody.
 */
using UnityEngine;

public class RepousseLimite : MonoBehaviour {
	public int X;
	public int Z;
	public float force;
	public bool activeRepousse;
	Rigidbody myPlayer;
	// Use this for initialization
	void Start () {
		myPlayer=GameObject.Find("Player").GetComponent<Rigidbody>();
	}
	
	// Update is called once per frame
	void FixedUpdate () {
		if(activeRepousse){
			myPlayer.GetComponent<Rigidbody>().AddForce(X*force, 0, Z*force, ForceMode.Acceleration);
			// The flag is cleared after each push, so pushing goes on only while OnTriggerStay
			// keeps setting it.
			activeRepousse=false;
		}
	}

	void OnTriggerStay(Collider other) {
		if(other.gameObject.layer==8){
			activeRepousse=true;
		}
	}
}
