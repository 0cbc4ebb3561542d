// Stand-in for the traffic package's AI: each physics step it steers the car toward its lane (TSNavigation), decides gas and brake, and hands them to the car through the callbacks the car registered; it also reports turning and whether the camera is close (the car should be fully simulated) or far (an imposter will do).
using UnityEngine;

public class TSTrafficAI : MonoBehaviour {

	public delegate void UpdateAIHandler (float steering, float brake, float throttle, bool isUpSideDown, float deltaTime);
	public delegate void CarSpeedHandler (out float carSpeed);
	public delegate void TurnHandler (bool isTurning);

	public int ID;
	public bool crashed;

	public UpdateAIHandler OnUpdateAI;
	public CarSpeedHandler UpdateCarSpeed;
	public TurnHandler OnTurnLeft;
	public TurnHandler OnTurnRight;
	public System.Action OnCloserRange;
	public System.Action OnFarRange;

	const float closeRange = 40f;		// camera distance under which the car is close
	const float farRange = 50f;			// camera distance over which it is far again
	const float fullSteerAngle = 30f;	// degrees off the lane that give full steering
	const float turnSignal = 0.3f;		// steering from which the car counts as turning

	static int lastID;

	TSNavigation navigation;
	int range;				// 0 unknown, 1 close, 2 far
	bool turningLeft;
	bool turningRight;

	void Awake () {
		if (ID == 0)
			ID = ++lastID;
		navigation = GetComponent<TSNavigation> ();
	}

	void OnEnable () {
		range = 0;
		turningLeft = false;
		turningRight = false;
	}

	void FixedUpdate () {
		float deltaTime = Time.fixedDeltaTime;

		float carSpeed = 0f;
		if (UpdateCarSpeed != null)
			UpdateCarSpeed (out carSpeed);

		// Steering: toward the lane's next point, looking further ahead the faster the car goes.
		float steering = 0f;
		if (navigation != null) {
			Vector3 toTarget = navigation.NextTarget (transform.position, 3f + Mathf.Abs (carSpeed) * 0.5f) - transform.position;
			Vector3 forward = transform.forward;
			float angle = Mathf.DeltaAngle (Mathf.Atan2 (forward.x, forward.z) * Mathf.Rad2Deg, Mathf.Atan2 (toTarget.x, toTarget.z) * Mathf.Rad2Deg);
			steering = Mathf.Clamp (angle / fullSteerAngle, -1f, 1f);
		}

		// Gas and brake: full gas, braking over the lane's limit; a crashed car only brakes.
		float throttle = 1f;
		float brake = 0f;
		if (navigation != null && navigation.currentMaxSpeed <= 500f && carSpeed > navigation.currentMaxSpeed) {
			throttle = 0f;
			brake = 1f;
		}
		if (crashed) {
			steering = 0f;
			throttle = 0f;
			brake = 1f;
		}

		bool upSideDown = Vector3.Dot (transform.up, Vector3.up) < 0f;

		if (OnUpdateAI != null)
			OnUpdateAI (steering, brake, throttle, upSideDown, deltaTime);

		bool left = steering <= -turnSignal;
		bool right = steering >= turnSignal;
		if (left != turningLeft) {
			turningLeft = left;
			if (OnTurnLeft != null)
				OnTurnLeft (left);
		}
		if (right != turningRight) {
			turningRight = right;
			if (OnTurnRight != null)
				OnTurnRight (right);
		}

		Camera cam = Camera.main;
		if (cam != null) {
			float distance = Vector3.Distance (cam.transform.position, transform.position);
			if (distance < closeRange && range != 1) {
				range = 1;
				if (OnCloserRange != null)
					OnCloserRange ();
			} else if (distance > farRange && range != 2) {
				range = 2;
				if (OnFarRange != null)
					OnFarRange ();
			}
		}
	}
}
