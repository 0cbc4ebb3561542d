/*
 * Distance and bearing from one point to another, seen from a heading. calculParam fills
 * distanceXZ (ground distance), angleXZ (degrees in -180..180 that the heading must turn to face
 * the point, positive to the right) and angleXY (the pitch in degrees, as in eulerAngles.x, that
 * looks at the point: negative above, positive below).
 */
using UnityEngine;

public class Param2Point
{
	public float distanceXZ;
	public float angleXZ;
	public float angleXY;

	public void calculParam(Vector3 from, Vector3 to, float yaw)
	{
		float dx = to.x - from.x;
		float dy = to.y - from.y;
		float dz = to.z - from.z;

		distanceXZ = Mathf.Sqrt(dx * dx + dz * dz);

		float bearing = Mathf.Atan2(dx, dz) * Mathf.Rad2Deg;
		angleXZ = Utils.Angle180(bearing - yaw);

		angleXY = -Mathf.Atan2(dy, distanceXZ) * Mathf.Rad2Deg;
	}
}
