using System.IO;
using UnityEngine;
using Xunit;

// The effects and the developer tools (JOBS.md 46-47), each run in its scene.
public class EffectsTests : SceneTest {

	static Transform T(string path) { return Find(path).transform; }

	// 46: one second of the effects scene.
	[Fact]
	public void EffectsMoveWhatTheyMove()
	{
		Host.Start("Effects");
		string shown = Run("frames 59", "show");	// 60 frames with the first
		Assert.Equal(140, T("RotateY").eulerAngles.y, 1);	// 500 degrees a second
		Assert.Equal(345, T("Turntable").eulerAngles.y, 1);	// 15 a second while the mouse is up
		Assert.Equal(200, T("HeliMenu/Rotor1").localEulerAngles.y, 1);
		Assert.Equal(60, T("HeliMenu/Rotor2").localEulerAngles.z, 1);	// -300
		Assert.Equal(90, T("Rotate").eulerAngles.y, 1);
		Assert.Equal(60, T("RotationWheel").eulerAngles.x, 1);
		Assert.True(Mathf.Abs(Quaternion.Dot(T("RotationWheel").rotation, T("Rotatewh").rotation)) > 0.9999f);	// copied, a frame behind at most
		Assert.True(Mathf.Abs(Quaternion.Dot(Quaternion.Euler(0, 180, 90), T("RotateY/Upright").rotation)) > 0.9999f);
		Assert.Equal(0.5f, Find("TextureAnimator").GetComponent<Renderer>().material.mainTextureOffset.x, 2);
		Assert.Equal(0.5f, Find("UVScroller").GetComponent<Renderer>().materials[0].GetTextureOffset("_DistortTex").y, 2);
		Assert.Contains("guitext FPS: 60.00", shown);
		// the driven wheel sits on the ground at its radius; the steered one skids sideways and leaves marks
		Assert.Equal(0.4f, T("Kart/DrivenWheel").position.y, 1);
		Assert.NotNull(Find("SkidMark(Clone)"));
		// the terrain's layer under a point: left half layer 0, right half layer 1
		Assert.Equal(0, TerrainSurface.GetMainTexture(new Vector3(-30, 0, 0)));
		Assert.Equal(1, TerrainSurface.GetMainTexture(new Vector3(30, 0, 0)));
		Assert.Equal(1, new TerrainTexture().GetTextureID(new Vector3(30, 0, 0)));
		NoErrors();
	}

	// 47: the map button marks each mission spot in red on Minimap.png; DebugCar picks mission 1.
	[Fact]
	public void MinimapMarksEachSpotAndDebugPicksMissionOne()
	{
		Host.Start("Tools");
		Assert.Equal(1, Config.currentMISSION.Id);
		string file = Path.Combine(Application.dataPath, "..", "Minimap.png");
		File.Delete(file);
		Run("frames 1", "press Generate Map", "frames 1");
		Texture2D map = new Texture2D(2, 2);
		Assert.True(map.LoadImage(File.ReadAllBytes(file)));
		File.Delete(file);
		Assert.Equal(512, map.width);
		foreach (StartMission spot in Object.FindObjectsOfType<StartMission>()) {
			int x = Mathf.RoundToInt(spot.transform.position.x * 512 / 3400f + 256), y = Mathf.RoundToInt(spot.transform.position.z * 512 / 3400f + 256);
			Assert.Equal(Color.red, map.GetPixel(x, y));
		}
		Assert.Equal(0, map.GetPixel(5, 5).a);
		NoErrors();
	}
}
