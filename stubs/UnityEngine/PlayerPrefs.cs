// Stand-in for UnityEngine.PlayerPrefs: kept in memory, written to PlayerPrefs.txt in
// Application.persistentDataPath on Save, read back from there at first use.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace UnityEngine
{
	public static class PlayerPrefs
	{
		// Values are int, float or string, as Unity keeps them.
		static SortedDictionary<string, object> s_prefs;

		static SortedDictionary<string, object> Prefs
		{
			get
			{
				if (s_prefs == null) s_prefs = Read();
				return s_prefs;
			}
		}

		static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt"); } }

		public static int GetInt(string key) { return GetInt(key, 0); }
		public static int GetInt(string key, int defaultValue)
		{
			object v;
			return Prefs.TryGetValue(key, out v) && v is int ? (int)v : defaultValue;
		}
		public static float GetFloat(string key, float defaultValue)
		{
			object v;
			return Prefs.TryGetValue(key, out v) && v is float ? (float)v : defaultValue;
		}
		public static string GetString(string key, string defaultValue)
		{
			object v;
			return Prefs.TryGetValue(key, out v) && v is string ? (string)v : defaultValue;
		}

		public static void SetInt(string key, int value) { Prefs[key] = value; }
		public static void SetFloat(string key, float value) { Prefs[key] = value; }
		public static void SetString(string key, string value) { Prefs[key] = value ?? ""; }

		public static bool HasKey(string key) { return Prefs.ContainsKey(key); }
		public static void DeleteKey(string key) { Prefs.Remove(key); }
		public static void DeleteAll() { Prefs.Clear(); }

		/// <summary>Writes every pref to PlayerPrefs.txt (one "type key value" line each, tab-separated).</summary>
		public static void Save()
		{
			StringBuilder sb = new StringBuilder();
			foreach (KeyValuePair<string, object> kv in Prefs)
				sb.Append(TypeName(kv.Value)).Append('\t').Append(Escape(kv.Key)).Append('\t').Append(Escape(Text(kv.Value))).Append('\n');
			File.WriteAllText(FilePath, sb.ToString());
		}

		/// <summary>Host/tests: drops the prefs in memory and reads the file again (from the current persistentDataPath).</summary>
		public static void Reload() { s_prefs = Read(); }

		/// <summary>Host/tests: a copy of the prefs in memory, sorted by key, each value as text (floats in invariant "R" form).</summary>
		public static IReadOnlyDictionary<string, string> All
		{
			get
			{
				SortedDictionary<string, string> all = new SortedDictionary<string, string>(StringComparer.Ordinal);
				foreach (KeyValuePair<string, object> kv in Prefs) all[kv.Key] = Text(kv.Value);
				return all;
			}
		}

		static string TypeName(object v) { return v is int ? "int" : v is float ? "float" : "string"; }

		static string Text(object v)
		{
			if (v is int) return ((int)v).ToString(CultureInfo.InvariantCulture);
			if (v is float) return ((float)v).ToString("R", CultureInfo.InvariantCulture);
			return (string)v;
		}

		static SortedDictionary<string, object> Read()
		{
			SortedDictionary<string, object> prefs = new SortedDictionary<string, object>(StringComparer.Ordinal);
			string path = FilePath;
			if (!File.Exists(path)) return prefs;
			foreach (string line in File.ReadAllText(path).Split('\n'))
			{
				string[] parts = line.Split('\t');
				if (parts.Length != 3) continue;
				string key = Unescape(parts[1]), text = Unescape(parts[2]);
				if (parts[0] == "int") prefs[key] = int.Parse(text, CultureInfo.InvariantCulture);
				else if (parts[0] == "float") prefs[key] = float.Parse(text, CultureInfo.InvariantCulture);
				else prefs[key] = text;
			}
			return prefs;
		}

		static string Escape(string s)
		{
			return s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r");
		}

		static string Unescape(string s)
		{
			StringBuilder sb = new StringBuilder();
			for (int i = 0; i < s.Length; i++)
			{
				char c = s[i];
				if (c == '\\' && i + 1 < s.Length)
				{
					char n = s[++i];
					sb.Append(n == 't' ? '\t' : n == 'n' ? '\n' : n == 'r' ? '\r' : n);
				}
				else sb.Append(c);
			}
			return sb.ToString();
		}
	}
}
