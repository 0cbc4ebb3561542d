/*
 * Marks a small object that ManageObject shows only within a third of Config.ObjectDistance of
 * the camera.
 */
using UnityEngine;

public class DistanceObjectMini : MonoBehaviour {
}
