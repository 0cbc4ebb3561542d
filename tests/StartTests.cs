using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// The start (issue 3): each scene loads through the host's layouts and runs, and `load` moves between them.
public class StartTests : SceneTest {

	[Theory]
	[InlineData("Menu")]
	[InlineData("Garage")]
	[InlineData("Game")]
	public void SceneLoadsAndRuns600Frames(string scene)
	{
		PlayerPrefs.SetInt("coins", 1234);
		Host.Start(scene);
		string shown = Run("frames 600", "show");
		Assert.Equal(scene, SceneManager.GetActiveScene().name);
		Assert.Equal(1234, Config.COINS);
		Assert.Equal(24, Config.AllMissions.Count);
		Assert.Contains("COINS=1234", shown);
		Run("load " + (scene == "Menu" ? "Game" : "Menu"), "frames 10");
		Assert.NotEqual(scene, SceneManager.GetActiveScene().name);
		NoErrors();
	}
}
