/*
 * Forces a fixed world rotation in every LateUpdate; KeepRot is read only in Awake, so later edits
 * to it have no effect.
 */
using UnityEngine;

public class KeepUpright : MonoBehaviour {

	public Vector3 KeepRot= new Vector3(0,180,90); // rotation to maintain

	Quaternion WantedRot; //computation

	void Awake () {

		WantedRot = Quaternion.Euler(KeepRot); //convert rot to quternions and save
	}
		
	void LateUpdate () {
		transform.rotation = WantedRot; //every update, reset
	}
}
