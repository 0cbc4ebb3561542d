/*
 * A mission's spot in the world, one child of the "Missions" object. ID is the spot number that
 * the missions list (OneMission.spotId) points at. SpawnStart is where the car is put when the
 * mission starts, ReSpawn where it comes back after the mission or after a revive. While the
 * mission runs, ManageMission hides HideObject_M, caps the car's max speed at Speed_M and sets
 * the camera's height angle to CamAngleY (0 leaves the speed or the angle as they are).
 */
using UnityEngine;

public class StartMission : MonoBehaviour {

	public int ID;
	public Transform SpawnStart;
	public Transform ReSpawn;

	[Header("DURING THE MISSION")]
	public GameObject[] HideObject_M;
	public float Speed_M;
	public float CamAngleY;
}
