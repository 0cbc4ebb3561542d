// Stand-in for the RCC car-physics package's AI waypoint container: the ordered points an AI car drives through.
using System.Collections.Generic;
using UnityEngine;

public class RCC_AIWaypointsContainer : MonoBehaviour {

	public List<Transform> waypoints = new List<Transform>();
}
