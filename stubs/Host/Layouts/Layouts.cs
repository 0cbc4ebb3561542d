// Stand-in for the scene and prefab files: registers each scene's layout and each prefab the scripts load by path.
using System;
using UnityEngine;
using UnityEngine.SceneManagement;

public static partial class Layouts {

	static bool registered;

	public static void RegisterAll()
	{
		if (registered)
			return;
		registered = true;
		RegisterCars();
		RegisterMenu();
		RegisterGarage();
		RegisterGame();
		RegisterTracks();
		RegisterCarMissions();
		RegisterHeli();
		RegisterEffects();
	}
}
