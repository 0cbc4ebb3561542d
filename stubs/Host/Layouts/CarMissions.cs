// Stand-in for the scene and prefab files: the older car missions' layouts (types 5, 24, 32, 31, 46).
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static partial class Layouts {

	static void RegisterCarMissions()
	{
	}
}
