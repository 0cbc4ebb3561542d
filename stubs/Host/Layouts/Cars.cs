// Stand-in for the scene and prefab files: the car and tire prefabs (carModel/CarN, tire/TireN).
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static partial class Layouts {

	static void RegisterCars()
	{
	}
}
