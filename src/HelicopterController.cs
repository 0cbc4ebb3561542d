/*
 * Flies the player's helicopter on its own Rigidbody (without gravity) from four controls, each
 * from -1 to 1: forceAltitude climbs, forceRight turns, forceStrafe slides sideways and the forward
 * control (SetForceForward) flies forward up to FORWARD_MAXSPEED or backward. Each physics step
 * the velocity is brought toward the one the controls ask for at ACCELERATION, so forces that the
 * missions add to the Rigidbody (storm gusts) push it off course until the controls win back.
 * tempestRight is a storm's extra turn, added to forceRight; ForceDrag damps the motion further.
 * A downward ray finds the ground below the skids (groundHeight under the origin): the helicopter
 * can't sink through it, and resting on flat ground is IsOnGround, where only climbing lifts it
 * off. ForceStopEngine stops the engine (rotors and sound) at the next touchdown; climbing starts
 * it again.
 */
using UnityEngine;

public class HelicopterController : MonoBehaviour {

	public float FORWARD_MAXSPEED = 35f;
	public float BACKWARD_MAXSPEED = 10f;
	public float STRAFE_MAXSPEED = 12f;
	public float ALTITUDE_MAXSPEED = 10f;
	public float TURN_MAXSPEED = 70f;			// degrees per second
	public float ACCELERATION = 12f;
	public float ACCELERATION_TURN = 140f;

	public float groundHeight = 1f;				// from the helicopter's origin down to its skids
	public LayerMask groundLayers = ~((1 << 8) | (1 << 11));	// not the helicopter (8) nor the wrecks it carries (11)

	// controls, -1 to 1
	public float forceAltitude;
	public float forceRight;
	public float forceStrafe;
	float forceForward;

	public float tempestRight;
	public float ForceDrag;
	public bool ForceStopEngine;

	float maxForward;
	float maxBackward;
	float maxStrafe;
	float initForward;

	float currentTurn;
	bool isOnGround;
	bool engineOn = true;

	Rigidbody thisRigidbody;
	Transform thisTransform;
	HeliRotateX[] rotorsX;
	HeliRotateY[] rotorsY;
	RotationModel[] rotorsModel;
	AudioSource audioEngine;

	public bool IsOnGround {
		get { return isOnGround; }
	}

	// speed along the helicopter's nose
	public float SpeedForward {
		get { return Vector3.Dot(thisRigidbody.velocity, thisTransform.forward); }
	}

	void Awake() {
		thisTransform = transform;
		thisRigidbody = GetComponent<Rigidbody>();
		initForward = FORWARD_MAXSPEED;
		maxBackward = BACKWARD_MAXSPEED;
		ChangeAllMaxspeed();
	}

	void Start() {
		thisRigidbody.useGravity = false;
		thisRigidbody.freezeRotation = true;
		rotorsX = GetComponentsInChildren<HeliRotateX>();
		rotorsY = GetComponentsInChildren<HeliRotateY>();
		rotorsModel = GetComponentsInChildren<RotationModel>();
		audioEngine = GetComponent<AudioSource>();
	}

	// applies FORWARD_MAXSPEED to the forward speed, and the strafe speed in the same ratio
	public void ChangeAllMaxspeed() {
		maxForward = FORWARD_MAXSPEED;
		if (initForward > 0) {
			maxStrafe = STRAFE_MAXSPEED * FORWARD_MAXSPEED / initForward;
		} else {
			maxStrafe = STRAFE_MAXSPEED;
		}
	}

	// lets the helicopter fly backward as fast as FORWARD_MAXSPEED
	public void ChangeBackwardMaxspeed() {
		maxBackward = FORWARD_MAXSPEED;
	}

	public void SetForceForward(float f) {
		forceForward = Mathf.Clamp(f, -1f, 1f);
	}

	public void SetForceStrafe(float f) {
		forceStrafe = Mathf.Clamp(f, -1f, 1f);
	}

	// lets go of every control, the storm's turn too: the helicopter slows down to a hover
	public void SetForceReset() {
		forceForward = 0;
		forceStrafe = 0;
		forceAltitude = 0;
		forceRight = 0;
		tempestRight = 0;
	}

	void FixedUpdate() {
		float dt = Time.fixedDeltaTime;

		if (!engineOn && forceAltitude > 0) {
			StartEngine();
		}

		// turn, not on the ground
		float turn = 0;
		if (!isOnGround) {
			turn = Mathf.Clamp(forceRight + tempestRight, -1f, 1f);
		}
		currentTurn = Mathf.MoveTowards(currentTurn, turn * TURN_MAXSPEED, ACCELERATION_TURN * dt);
		if (currentTurn != 0) {
			thisTransform.Rotate(new Vector3(0, currentTurn * dt, 0));
		}

		// the velocity the controls ask for
		float yaw = thisTransform.eulerAngles.y * Mathf.Deg2Rad;
		Vector3 vForward = new Vector3(Mathf.Sin(yaw), 0, Mathf.Cos(yaw));
		Vector3 vRight = new Vector3(Mathf.Cos(yaw), 0, -Mathf.Sin(yaw));
		float speedForward = forceForward * (forceForward >= 0 ? maxForward : maxBackward);
		Vector3 goal = vForward * speedForward + vRight * (forceStrafe * maxStrafe) + Vector3.up * (forceAltitude * ALTITUDE_MAXSPEED);

		Vector3 vel = Vector3.MoveTowards(thisRigidbody.velocity, goal, ACCELERATION * dt);
		if (ForceDrag > 0) {
			vel *= Mathf.Clamp01(1f - ForceDrag * dt);
		}

		// the ground under the skids
		RaycastHit hit;
		bool onGround = false;
		if (vel.y <= 0 && FindGround(vel.y * dt, out hit)) {
			Vector3 pos = thisTransform.position;
			if (pos.y - groundHeight + vel.y * dt <= hit.point.y + 0.02f) {
				pos.y = hit.point.y + groundHeight;
				thisTransform.position = pos;
				vel = Vector3.zero;
				currentTurn = 0;
				onGround = hit.normal.y > 0.9f;
			}
		}
		if (onGround && !isOnGround && ForceStopEngine) {
			ForceStopEngine = false;
			StopEngine();
		}
		isOnGround = onGround;

		thisRigidbody.velocity = vel;
	}

	bool FindGround(float moveY, out RaycastHit hit) {
		int mask = groundLayers.value & ~(1 << gameObject.layer);
		float dist = groundHeight - moveY + 0.1f;
		return Physics.Raycast(thisTransform.position, Vector3.down, out hit, dist, mask, QueryTriggerInteraction.Ignore);
	}

	void Update() {
		if (!engineOn)
			return;
		// rotors spin faster with the controls
		float throttle = Mathf.Clamp01(Mathf.Abs(forceAltitude) + Mathf.Abs(forceForward));
		foreach (HeliRotateX r in rotorsX) r.setSpeed(throttle);
		foreach (HeliRotateY r in rotorsY) r.setSpeed(throttle);
		foreach (RotationModel r in rotorsModel) r.setSpeed(throttle * 200);
	}

	void StopEngine() {
		engineOn = false;
		SetForceReset();
		foreach (HeliRotateX r in rotorsX) r.setSpeedAbs(0);
		foreach (HeliRotateY r in rotorsY) r.setSpeedAbs(0);
		foreach (RotationModel r in rotorsModel) r.setSpeedAbs(0);
		if (audioEngine != null) audioEngine.Stop();
	}

	void StartEngine() {
		engineOn = true;
		if (audioEngine != null) audioEngine.Play();
	}
}
