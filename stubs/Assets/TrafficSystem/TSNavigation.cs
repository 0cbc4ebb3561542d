// Stand-in for the traffic package's navigation component: the lane a traffic car follows (its points, or straight ahead along the car when it has none) and the lane's speed limit.
using UnityEngine;

public class TSNavigation : MonoBehaviour {

	// The lane's speed limit; above 500 the lane counts as unlimited.
	public float currentMaxSpeed = 50f;

	// The lane's points, in driving order; after the last one the car goes on from the first.
	public Transform[] points = new Transform[0];
	public int currentPoint;

	// The point to drive to: the current lane point, moving on to the next once the car is within reach of it.
	// Without points, a point straight ahead of the car.
	public Vector3 NextTarget (Vector3 position, float reach) {
		if (points == null || points.Length == 0)
			return position + transform.forward * (reach + 10f);
		for (int tries = 0; tries < points.Length; tries++) {
			currentPoint = ((currentPoint % points.Length) + points.Length) % points.Length;
			Transform point = points [currentPoint];
			if (point != null) {
				Vector3 toPoint = point.position - position;
				toPoint.y = 0f;
				if (toPoint.magnitude > reach)
					return point.position;
			}
			currentPoint++;
		}
		return position + transform.forward * (reach + 10f);
	}
}
