/*
 * Marks a mission object that ManageObject shows only within Config.ObjectDistance of the
 * camera, and only while no mission runs.
 */
using UnityEngine;

public class DistanceObjectMission : MonoBehaviour {
}
