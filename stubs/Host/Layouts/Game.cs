// Stand-in for the scene and prefab files: the driving scene Game.
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static partial class Layouts {

	static void RegisterGame()
	{
	}
}
