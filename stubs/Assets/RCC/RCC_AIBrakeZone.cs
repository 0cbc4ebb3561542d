// Stand-in for the RCC car-physics package's AI brake zone: a trigger area that tells AI cars the speed to slow to.
using UnityEngine;

public class RCC_AIBrakeZone : MonoBehaviour {

	public float targetSpeed = 50f;	// km/h
}
