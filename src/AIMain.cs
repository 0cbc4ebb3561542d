/*
 * An AI vehicle driving a route of AIChecks: from firstCheck it heads for a goal point that the
 * check gives (getGoal with modeGoal), and once within the check's minDistanceOK goes on to nextId.
 * It turns at most MAXTURN degrees a second, speeds up to MAXSPEED and slows down in sharp turns.
 * It waits to begin until the player is within waitBeginDist (0 starts at once). After the last
 * check, or on ForceFinnish, it stops and isFinnish is set. AnglePlayer is the angle between its
 * heading and the player, 0 ahead to 180 behind.
 */
using UnityEngine;

public class AIMain : MonoBehaviour {

	public AIChecks firstCheck;
	public int modeGoal = 1;
	public float MAXSPEED = 15f;
	public float ACCELERATION = 4f;
	public float MAXTURN = 45f;
	public float waitBeginDist = 150f;

	public float AnglePlayer;
	public bool isFinnish;

	Transform thisTransform;
	Transform myPlayer;
	Param2Point myParam2Point;
	Param2Point paramPlayer;
	AIChecks currentCheck;
	Vector3 vGoal;
	float currentSpeed;
	bool isStarted;

	void Awake() {
		thisTransform = transform;
		myPlayer = GameObject.Find("Player").transform;
		myParam2Point = new Param2Point();
		paramPlayer = new Param2Point();
	}

	void Start() {
		currentCheck = firstCheck;
		if (currentCheck != null) {
			vGoal = currentCheck.getGoal(modeGoal, thisTransform.position);
		} else {
			isFinnish = true;
		}
	}

	void Update() {
		paramPlayer.calculParam(thisTransform.position, myPlayer.position, thisTransform.eulerAngles.y);
		AnglePlayer = Mathf.Abs(paramPlayer.angleXZ);

		if (isFinnish)
			return;

		if (!isStarted) {
			if (waitBeginDist > 0 && Utils.DistanceFast(myPlayer.position, thisTransform.position) > waitBeginDist)
				return;
			isStarted = true;
		}

		float dt = Time.deltaTime;
		myParam2Point.calculParam(thisTransform.position, vGoal, thisTransform.eulerAngles.y);

		if (myParam2Point.distanceXZ < currentCheck.minDistanceOK) {
			if (currentCheck.nextId == null) {
				isFinnish = true;
				currentSpeed = 0;
				return;
			}
			currentCheck = currentCheck.nextId;
			vGoal = currentCheck.getGoal(modeGoal, vGoal);
			myParam2Point.calculParam(thisTransform.position, vGoal, thisTransform.eulerAngles.y);
		}

		// slower in sharp turns
		float goalSpeed = MAXSPEED * Mathf.Clamp(1f - Mathf.Abs(myParam2Point.angleXZ) / 90f, 0.3f, 1f);
		currentSpeed = Mathf.MoveTowards(currentSpeed, goalSpeed, ACCELERATION * dt);

		Vector3 rot = thisTransform.eulerAngles;
		rot.y += Mathf.Clamp(myParam2Point.angleXZ, -MAXTURN * dt, MAXTURN * dt);
		thisTransform.eulerAngles = rot;

		float step = currentSpeed * dt;
		Vector3 pos = thisTransform.position;
		pos.x += step * Mathf.Sin(rot.y * Mathf.Deg2Rad);
		pos.z += step * Mathf.Cos(rot.y * Mathf.Deg2Rad);
		// the height follows the way to the goal
		if (myParam2Point.distanceXZ > 0.01f) {
			pos.y += (vGoal.y - pos.y) * Mathf.Clamp01(step / myParam2Point.distanceXZ);
		}
		thisTransform.position = pos;
	}

	public void ForceFinnish() {
		isFinnish = true;
		currentSpeed = 0;
	}
}
