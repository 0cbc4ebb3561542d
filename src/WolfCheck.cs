/*
 * Holds a link to the next WolfCheck and a distance threshold.
 */
using UnityEngine;

public class WolfCheck : MonoBehaviour {

	public WolfCheck nextId;
	public float minDistanceOK = 10;
}
