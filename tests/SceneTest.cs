using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts a fresh engine, Config and PlayerPrefs folder, and drives the game through the host.
public abstract class SceneTest {

	protected readonly StringWriter Out = new StringWriter();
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
		Debug.Lines.Clear();
		typeof(Config).TypeInitializer.Invoke(null, null);
		Host = new HostRunner(Out);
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
