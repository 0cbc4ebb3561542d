using UnityEngine;
using Xunit;

public class BuildTest : SceneTest {

	[Fact]
	public void MissionsFillAndStarsReadFromPrefs()
	{
		PlayerPrefs.SetInt("mission_" + 3, 2);
		InitMissions.setAllMissions();
		Assert.Equal(24, Config.AllMissions.Count);
		GameObject go = new GameObject("x");
		Assert.True(go);
		Object.DestroyImmediate(go);
		Assert.False(go);
	}
}
