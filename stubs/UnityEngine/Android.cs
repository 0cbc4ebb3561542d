// Stand-in for UnityEngine.AndroidJavaObject and AndroidJavaClass: there is no Android activity
// here, so each call is printed (and logged in Debug.Lines) instead of reaching Java.
using System;

namespace UnityEngine
{
	public class AndroidJavaObject : IDisposable
	{
		internal readonly string m_name;

		internal AndroidJavaObject(string name, bool _) { m_name = name; }

		public void Call(string methodName, params object[] args)
		{
			Debug.Print(GetType().Name + " " + m_name + "." + methodName + "(" + string.Join(", ", args ?? new object[0]) + ")");
		}

		/// <summary>An object field reads as a stand-in object of that name; other fields read as their default.</summary>
		public T GetStatic<T>(string fieldName)
		{
			Debug.Print(GetType().Name + " " + m_name + "." + fieldName);
			if (typeof(T) == typeof(AndroidJavaObject)) return (T)(object)new AndroidJavaObject(m_name + "." + fieldName, false);
			return default(T);
		}

		public void Dispose() { }
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className, false) { }
	}
}
