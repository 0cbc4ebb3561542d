/*
 * The magnet hanging ropeLength under the helicopter's winch point (PlayerLadder), child of the
 * wreck mission (WreckMain). Its trigger picks up the first CanMagnet wreck it touches (layer 11,
 * tag "Aimant", not yet in the yard): the wreck is parented to the magnet, its Rigidbody made
 * kinematic, and the mission is told (AttachCar). DettachObj drops it back under its old parent
 * to fall; a wreck is only picked up as the magnet comes to touch it, so a dropped one is not
 * taken again at once.
 */
using UnityEngine;

public class Aimant : MonoBehaviour {

	public float ropeLength = 4f;

	WreckMain myMission;
	Transform thisTransform;
	Transform Target;
	CanMagnet currentObj;
	Transform lastParent;

	void Start() {
		thisTransform = transform;
		myMission = transform.parent.GetComponent<WreckMain>();
		Target = GameObject.Find("PlayerLadder").transform;
	}

	void FixedUpdate() {
		thisTransform.position = Target.position - Vector3.up * ropeLength;
		Vector3 rot = thisTransform.eulerAngles;
		rot.y = Target.eulerAngles.y;
		thisTransform.eulerAngles = rot;
	}

	void OnTriggerEnter(Collider check) {
		if (currentObj != null)
			return;
		if (check.gameObject.layer == 11 && check.gameObject.CompareTag("Aimant")) {
			CanMagnet cm = check.gameObject.GetComponent<CanMagnet>();
			if (cm != null && !cm.isInTrash) {
				AttachObj(cm);
			}
		}
	}

	void AttachObj(CanMagnet cm) {
		currentObj = cm;
		lastParent = cm.transform.parent;
		Rigidbody r = cm.GetComponent<Rigidbody>();
		if (r != null) {
			r.isKinematic = true;
		}
		cm.transform.parent = thisTransform;
		myMission.AttachCar();
	}

	public void DettachObj() {
		if (currentObj == null)
			return;
		currentObj.transform.parent = lastParent;
		Rigidbody r = currentObj.GetComponent<Rigidbody>();
		if (r != null) {
			r.isKinematic = false;
		}
		currentObj = null;
	}
}
