// Stand-in for UnityEngine.Resources: prefabs the host registers by path (built once, as assets outside
// the scene); an art path nothing registered gives a blank placeholder of the asked type.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Resources
	{
		static readonly Dictionary<string, Func<Object>> s_builders = new Dictionary<string, Func<Object>>();
		static readonly Dictionary<string, Object> s_loaded = new Dictionary<string, Object>();
		static readonly Dictionary<string, Object> s_placeholders = new Dictionary<string, Object>();

		/// <summary>Host: registers what Resources.Load(path) returns; build runs once, as a prefab asset.</summary>
		public static void Register(string path, Func<Object> build) { s_builders[path] = build; s_loaded.Remove(path); }

		public static Object Load(string path) { return Load(path, typeof(Object)); }
		public static T Load<T>(string path) where T : Object { return (T)Load(path, typeof(T)); }

		public static Object Load(string path, Type systemTypeInstance)
		{
			Func<Object> build;
			if (s_builders.TryGetValue(path, out build))
			{
				Object asset;
				if (!s_loaded.TryGetValue(path, out asset) || asset.m_destroyed)
				{
					asset = Engine.Build(build, true);
					s_loaded[path] = asset;
				}
				if (systemTypeInstance.IsInstanceOfType(asset)) return asset;
				GameObject go = asset as GameObject;
				if ((object)go != null && typeof(Component).IsAssignableFrom(systemTypeInstance)) return go.GetComponent(systemTypeInstance);
				return null;
			}
			return Placeholder(path, systemTypeInstance);
		}

		// A blank asset: an untyped load of an art path is a texture.
		static Object Placeholder(string path, Type type)
		{
			string key = type.FullName + ":" + path;
			Object o;
			if (s_placeholders.TryGetValue(key, out o)) return o;
			if (type == typeof(Object) || type == typeof(Texture) || type == typeof(Texture2D)) o = new Texture2D(2, 2);
			else if (type == typeof(GameObject) || typeof(Component).IsAssignableFrom(type) || type.IsAbstract) return null;
			else
			{
				try { o = (Object)Activator.CreateInstance(type, true); }
				catch (MissingMethodException) { return null; }
			}
			int slash = path.LastIndexOf('/');
			o.name = slash >= 0 ? path.Substring(slash + 1) : path;
			s_placeholders[key] = o;
			return o;
		}

		internal static void Reset()
		{
			foreach (Object o in s_loaded.Values)
				if ((object)o != null && o is GameObject) DestroyAsset((GameObject)o);
			s_loaded.Clear();
			s_placeholders.Clear();
		}

		static void DestroyAsset(GameObject go)
		{
			foreach (Transform t in go.m_transform.m_children) DestroyAsset(t.m_gameObject);
			foreach (Component c in go.m_components) c.m_destroyed = true;
			go.m_destroyed = true;
		}
	}
}
