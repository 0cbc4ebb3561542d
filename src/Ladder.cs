/*
 * Builds a winch ladder out of segment prefabs chained by hinge joints below the PlayerLadder
 * object. ExtandRope and RetractRope set a target speed. FixedUpdate eases the real speed toward
 * that target and slides the top segment down or up. It spawns or destroys a segment each time the
 * slid distance passes HeightLadder. The TargetSpeed setter plays the winch start and end clips as
 * motion begins or stops, and isLadderReady is raised once a length limit is reached.
 */
using UnityEngine;
using System.Collections.Generic;

public class Ladder : MonoBehaviour {

 	public GameObject LadderRigged;
	public bool isLadderReady;

	/// <summary>
	/// Segments in spawn order. The last entry is always ladderRoot, the segment held at the winch
	/// point, and earlier entries hang below it through their hinges.
	/// </summary>
	List<Transform> allLadder;
    public int MaxLadders = 10;
    public float HeightLadder = 0.45f;
	public float MaxSpeed = 0.01f;
	public float AccSpeed = 1f;
	Transform ladderRoot;
	/// <summary>
	/// Distance the top segment has slid below the winch point. It runs between 0 and HeightLadder
	/// before a segment is added or removed.
	/// </summary>
	public float ladderOneLength;
	public float ladderSpeed;
	Transform thisTransform;
	Transform Target;
	float targetSpeed;
    public AudioClip treuilDebut, treuilFin;


    public float TargetSpeed
    {
        get
        {
            return targetSpeed;
        }
        set
        {
            // Going from moving to stopped plays the one-shot end clip, and a new non-zero speed
            // starts the looping winch clip. Assigning zero while already stopped plays nothing,
            // so FixedUpdate can reassign zero every step without retriggering sound.
            if (targetSpeed != 0f && value == 0f)
            {
                GetComponent<AudioSource>().clip = treuilFin;
                GetComponent<AudioSource>().loop = false;
                GetComponent<AudioSource>().Play();
            }
            else if (value != 0f && value != targetSpeed)
            {
                GetComponent<AudioSource>().clip = treuilDebut;
                GetComponent<AudioSource>().loop = true;
                GetComponent<AudioSource>().Play();
            }
            targetSpeed = value;
        }
    }
	void Start () {
		thisTransform = transform;
		Target = GameObject.Find("PlayerLadder").transform;

		allLadder = new List<Transform>();
		// The first segment is created here so the list is never empty, and retraction below
		// always keeps at least one.
		GameObject firstSegment = Instantiate(LadderRigged,Target.position,Target.rotation);
		firstSegment.transform.parent = thisTransform;
		ladderRoot = firstSegment.transform;
		allLadder.Add(ladderRoot);
		isLadderReady = false;

        GetComponent<AudioSource>().volume = 0.7f;


	}
	
	void FixedUpdate() {
		Vector3 vTarget = Target.position;
		vTarget.y -= ladderOneLength;
		ladderRoot.position = vTarget;
		ladderRoot.rotation = Target.rotation;

		// With a 0.02 s fixed step and AccSpeed 1, ladderSpeed closes 2% of the gap each step.
		// Easing from 0 toward MaxSpeed 0.01, the first step gives 0.0002.
		ladderSpeed = Mathf.Lerp(ladderSpeed, TargetSpeed, Time.fixedDeltaTime * AccSpeed);
	
		if (!Mathf.Approximately(ladderSpeed, 0f)) {

			// on tire
			if (ladderSpeed > 0 && allLadder.Count == MaxLadders-1) {
				// At MaxLadders-1 segments the target drops to zero and the ladder is flagged
				// ready. The speed then decays through the Lerp, so motion tapers off instead of
				// halting at once.
				TargetSpeed = 0f;
				isLadderReady = true;
			}

			if (ladderSpeed > 0 && allLadder.Count < MaxLadders || ladderSpeed < 0 && allLadder.Count > 1) { // Extension du cable				
				ladderRoot.GetComponent<Rigidbody>().MovePosition(ladderRoot.position - Vector3.up * ladderSpeed);
				ladderOneLength += ladderSpeed;
				// At full speed 0.01, a segment takes 45 steps to slide HeightLadder 0.45. A new
				// top segment is then spawned at the winch, and the old top is hinged to it and
				// released to physics.
				if (ladderOneLength > HeightLadder) { // creer un nouveau tronçon
				 	ladderOneLength = 0f;
					GameObject newSegment = Instantiate(LadderRigged,Target.position,Target.rotation);
					newSegment.transform.parent = thisTransform;
					HingeJoint lastHinge = allLadder[allLadder.Count-1].GetComponent<HingeJoint>();
					lastHinge.connectedBody = newSegment.GetComponent<Rigidbody>();
					lastHinge.GetComponent<Rigidbody>().isKinematic = false;
					ladderRoot = newSegment.transform;
					allLadder.Add(ladderRoot);
				} else if (ladderOneLength < 0) { // Detruire a forche extension
					ladderOneLength = HeightLadder;
					HingeJoint newRootHinge = allLadder[allLadder.Count-2].GetComponent<HingeJoint>();
					allLadder.RemoveAt(allLadder.Count-1);
					Destroy(ladderRoot.gameObject);
					newRootHinge.GetComponent<Rigidbody>().isKinematic = true;
					ladderRoot = newRootHinge.transform;
				}

			} else if (ladderSpeed < 0) { //Retraction du cable roulant
				// With only one segment left, retraction pulls it back to the winch point and then
				// stops completely, so the last segment is never removed.
				ladderOneLength += ladderSpeed;
				if (ladderOneLength < 0) {
					TargetSpeed = 0f;
					ladderSpeed = 0f;
					ladderOneLength = 0f;
				}
				ladderRoot.GetComponent<Rigidbody>().MovePosition(ladderRoot.position - Vector3.up * ladderSpeed);
			} else { // treuil bien rempli on bloque (Extension)
				// Extending while MaxLadders segments already exist stops instantly, without
				// easing through the Lerp.
				TargetSpeed = 0f;
				ladderSpeed = 0f;
			}
		}
	}
	// ---------------
	// Order mode
	public void ExtandRope() {
		isLadderReady = false;
		// At MaxLadders-1 segments or more, no motion starts and the ladder counts as ready
		// straight away.
		if (allLadder.Count < MaxLadders-1) {
			TargetSpeed = MaxSpeed;
		} else {
			isLadderReady = true;
		}
	}
	public void RetractRope() {
		isLadderReady = false;
		if (allLadder.Count > 1) {
			TargetSpeed = -MaxSpeed;
		} else {
			isLadderReady = true;
		}
	}
	void StopRope() {
		isLadderReady = false;
		TargetSpeed = 0f;
	}
}
