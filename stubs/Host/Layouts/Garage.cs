// Stand-in for the scene and prefab files: the Garage scene and the paint prefabs.
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static partial class Layouts {

	static void RegisterGarage()
	{
	}
}
