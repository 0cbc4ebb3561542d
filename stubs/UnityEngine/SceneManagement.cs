// Stand-in for UnityEngine.SceneManagement: scenes are layouts (build functions) that the host registers by name.
using System;
using System.Collections.Generic;

namespace UnityEngine.SceneManagement
{
	public struct Scene
	{
		internal string m_name;
		public string name { get { return m_name; } }
	}

	public static class SceneManager
	{
		static readonly Dictionary<string, Action> s_layouts = new Dictionary<string, Action>();
		static string s_active;

		/// <summary>Host: registers the layout that builds scene NAME.</summary>
		public static void Register(string name, Action build)
		{
			s_layouts[name] = build;
		}

		/// <summary>Loads a scene: inside a frame it happens at the end of the frame, outside at once.</summary>
		public static void LoadScene(string sceneName)
		{
			if (!s_layouts.ContainsKey(sceneName))
			{
				Console.Error.WriteLine("Scene '" + sceneName + "' couldn't be loaded because it has not been added to the build settings or the AssetBundle has not been loaded.");
				return;
			}
			if (Engine.s_inFrame) Engine.s_pendingScene = sceneName;
			else LoadNow(sceneName);
		}

		public static Scene GetActiveScene()
		{
			Scene s;
			s.m_name = s_active ?? "";
			return s;
		}

		internal static void LoadNow(string name)
		{
			Engine.ClearScene(true);
			s_active = name;
			Engine.Build<object>(() => { s_layouts[name](); return null; }, false);
		}

		internal static void Reset() { s_active = null; }
	}
}
