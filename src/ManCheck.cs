/*
 * Holds a link to the next ManCheck and a distance value, minDistanceOK.
 */
using UnityEngine;

public class ManCheck : MonoBehaviour {
	
	public ManCheck nextId;
	public float minDistanceOK = 10f;
}
