/*
 * Marks a track object that ManageObject shows only within its own DistanceMax of the camera.
 */
using UnityEngine;

public class DistanceObjectTrack : MonoBehaviour {

	public float DistanceMax;
}
