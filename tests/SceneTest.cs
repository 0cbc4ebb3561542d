using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts a fresh engine, Config and PlayerPrefs folder, and drives the game through the host.
public abstract class SceneTest : IDisposable {

	// Config's values as the game starts, put back before each test.
	static readonly FieldInfo[] ConfigFields = Array.FindAll(typeof(Config).GetFields(BindingFlags.Public | BindingFlags.Static), f => !f.IsLiteral);
	static readonly object[] ConfigStart = Array.ConvertAll(ConfigFields, f => f.GetValue(null));

	protected readonly StringWriter Out = new StringWriter();
	// What the game writes to standard error (the engine's exceptions and errors).
	protected readonly StringWriter Err = new StringWriter();
	readonly TextWriter stderr = Console.Error;
	protected readonly HostRunner Host;
	protected readonly string Dir;

	protected SceneTest()
	{
		Dir = Path.Combine(Path.GetTempPath(), "drift-tests", Guid.NewGuid().ToString("N"));
		Directory.CreateDirectory(Dir);
		Environment.SetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH", Dir);
		Engine.Reset();
		PlayerPrefs.Reload();
		Input.ResetInputAxes();
		Input.SetTouches();
		Input.SetAcceleration(Vector3.zero);
		Debug.Lines.Clear();
		for (int i = 0; i < ConfigFields.Length; i++)
			ConfigFields[i].SetValue(null, ConfigStart[i]);
		Host = new HostRunner(Out);
		Console.SetError(Err);
	}

	public void Dispose()
	{
		Console.SetError(stderr);
	}

	// Nothing went wrong: no error line from the host, nothing on standard error.
	protected void NoErrors()
	{
		Assert.DoesNotContain("error", Out.ToString());
		Assert.Equal("", Err.ToString());
	}

	// A mission run ends won within 200 frames: the win screen, its stars saved, nothing gone wrong.
	protected void Won(int stars)
	{
		Run("frames 200");
		Assert.Equal(Config.stepWinMission, Config.Step);
		Assert.True(Find("WinUI").activeInHierarchy);
		Assert.Equal(stars, PlayerPrefs.GetInt("mission_" + Config.currentMISSION.Id));
		NoErrors();
	}

	// A mission run ends lost within 130 frames, for that reason.
	protected void Lost(string why)
	{
		Run("frames 130");
		Assert.Equal(Config.stepFinFailed, Config.Step);
		Assert.True(Find("LostUI").activeInHierarchy);
		Assert.Equal(why, Find("FailedExplication").GetComponent<Text>().text);
		NoErrors();
	}

	// Runs host commands, one a line.
	protected string Run(params string[] lines)
	{
		int from = Out.GetStringBuilder().Length;
		foreach (string l in lines)
			Host.Run(l);
		return Out.ToString().Substring(from);
	}

	protected static GameObject Find(string name)
	{
		return HostRunner.FindObject(name);
	}
}
