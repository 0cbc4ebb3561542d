// Stand-in for the scene and prefab files: the drift track mission prefabs mission/M1-prefab ... M8-prefab, Fade, Achievement.
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static partial class Layouts {

	static void RegisterTracks()
	{
	}

	// The career's UI boxes of the Game scene (MissionsBox, LoadingMissionBox, WinBox, LostBox), under its canvas.
	static void BuildCareerBoxes(GameObject canvas)
	{
	}
}
