// Stand-in for UnityEngine.Time: deterministic time, advanced by Engine.Frame in steps of 1/60 s.
namespace UnityEngine
{
	public static class Time
	{
		internal static float s_time, s_deltaTime, s_fixedTime, s_unscaledTime;
		internal static bool s_inFixedStep;
		internal static int s_frameCount;

		public static float time { get { return s_inFixedStep ? s_fixedTime : s_time; } }
		public static float deltaTime { get { return s_inFixedStep ? fixedDeltaTime : s_deltaTime; } }
		public static float fixedDeltaTime = 0.02f;
		public static float timeScale = 1f;
		public static float unscaledTime { get { return s_unscaledTime; } }

		/// <summary>
		/// Puts the clock and settings back to Unity's start values (0.02 s fixed step, scale 1);
		/// Unity's Time has no such call.
		/// </summary>
		internal static void Reset()
		{
			s_time = s_deltaTime = s_fixedTime = s_unscaledTime = 0f;
			s_inFixedStep = false;
			s_frameCount = 0;
			fixedDeltaTime = 0.02f;
			timeScale = 1f;
		}
	}
}
