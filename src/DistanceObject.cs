/*
 * Marks an object that ManageObject shows only within Config.ObjectDistance of the camera.
 */
using UnityEngine;

public class DistanceObject : MonoBehaviour {
}
