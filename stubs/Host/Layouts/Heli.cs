// Stand-in for the scene and prefab files: the helicopter missions' layouts, the effects and the tools.
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static partial class Layouts {

	static void RegisterHeli()
	{
	}
}
