/*
 * A boat sailing a route: the children of path, in order, are its waypoints. It heads for the
 * current one, turning at most MAXTURN degrees a second at up to MAXSPEED, and takes the next one
 * within minDistanceOK; it keeps its own height (the water level). After the last waypoint, or on
 * ForceFinnish, it stops and isFinnish is set.
 */
using UnityEngine;

public class BoatMove : MonoBehaviour {

	public Transform path;
	public float MAXSPEED = 10f;
	public float ACCELERATION = 2f;
	public float MAXTURN = 20f;
	public float minDistanceOK = 15f;

	public bool isFinnish;

	Transform thisTransform;
	Param2Point myParam2Point;
	int currentPoint;
	float currentSpeed;

	void Awake() {
		thisTransform = transform;
		myParam2Point = new Param2Point();
		currentPoint = 0;
	}

	void Update() {
		if (isFinnish)
			return;
		if (path == null || currentPoint >= path.childCount) {
			ForceFinnish();
			return;
		}

		float dt = Time.deltaTime;
		myParam2Point.calculParam(thisTransform.position, path.GetChild(currentPoint).position, thisTransform.eulerAngles.y);
		if (myParam2Point.distanceXZ < minDistanceOK) {
			currentPoint++;
			if (currentPoint >= path.childCount) {
				ForceFinnish();
				return;
			}
			myParam2Point.calculParam(thisTransform.position, path.GetChild(currentPoint).position, thisTransform.eulerAngles.y);
		}

		float goalSpeed = MAXSPEED * Mathf.Clamp(1f - Mathf.Abs(myParam2Point.angleXZ) / 90f, 0.3f, 1f);
		currentSpeed = Mathf.MoveTowards(currentSpeed, goalSpeed, ACCELERATION * dt);

		Vector3 rot = thisTransform.eulerAngles;
		rot.y += Mathf.Clamp(myParam2Point.angleXZ, -MAXTURN * dt, MAXTURN * dt);
		thisTransform.eulerAngles = rot;

		Vector3 pos = thisTransform.position;
		pos.x += currentSpeed * dt * Mathf.Sin(rot.y * Mathf.Deg2Rad);
		pos.z += currentSpeed * dt * Mathf.Cos(rot.y * Mathf.Deg2Rad);
		thisTransform.position = pos;
	}

	public void ForceFinnish() {
		isFinnish = true;
		currentSpeed = 0;
	}
}
