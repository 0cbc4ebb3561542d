// Stand-in for UnityEngine.Application, RuntimePlatform, Debug and Screen: the player's paths and
// platform (an Android phone), the log (printed and kept in Debug.Lines) and the screen size.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public enum RuntimePlatform
	{
		WindowsPlayer = 2,
		WindowsEditor = 7,
		IPhonePlayer = 8,
		Android = 11,
	}

	public static class Application
	{
		/// <summary>Env UNITY_PERSISTENT_DATA_PATH, else &lt;cwd&gt;/persistent; created if missing.</summary>
		public static string persistentDataPath
		{
			get
			{
				string path = Environment.GetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH");
				if (string.IsNullOrEmpty(path)) path = Path.Combine(Directory.GetCurrentDirectory(), "persistent");
				Directory.CreateDirectory(path);
				return path;
			}
		}

		/// <summary>The game's data folder: &lt;cwd&gt;/Assets.</summary>
		public static string dataPath { get { return Path.Combine(Directory.GetCurrentDirectory(), "Assets"); } }

		public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }

		/// <summary>There is no browser or store here: prints the address.</summary>
		public static void OpenURL(string url) { Debug.Print("OpenURL " + url); }
	}

	public static class Debug
	{
		/// <summary>Every line logged (Log, LogWarning, LogError, and the stand-ins' printed calls), oldest first.</summary>
		public static List<string> Lines = new List<string>();

		public static void Log(object message) { Print(message == null ? "Null" : message.ToString()); }
		public static void LogWarning(object message) { Print("Warning: " + (message == null ? "Null" : message.ToString())); }
		public static void LogError(object message) { Print("Error: " + (message == null ? "Null" : message.ToString())); }

		// Editor-only gizmo lines: nothing is drawn.
		public static void DrawLine(Vector3 start, Vector3 end) { }
		public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }

		internal static void Print(string line)
		{
			Console.Out.WriteLine(line);
			Lines.Add(line);
		}
	}

	public static class Screen
	{
		static int s_width = 800, s_height = 480;

		public static int width { get { return s_width; } }
		public static int height { get { return s_height; } }

		/// <summary>Host: sets the screen size (800x480 until then).</summary>
		public static void SetResolution(int width, int height, bool fullscreen)
		{
			s_width = width;
			s_height = height;
		}
	}
}
