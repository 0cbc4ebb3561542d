/*
 * Sits on the player's car and gives the other scripts its parts: Awake registers it as
 * Config.MyPlayer and finds the CarPhysics and PlayerMove on the same object.
 */
using UnityEngine;

public class MyPlayerManager : MonoBehaviour {

	public CarPhysics carPhysics;
	public PlayerMove playerMove;

	void Awake()
	{
		Config.MyPlayer = this;
		carPhysics = GetComponent<CarPhysics>();
		playerMove = GetComponent<PlayerMove>();
	}
}
