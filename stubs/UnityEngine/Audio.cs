// Stand-in for Unity's audio (AudioSource, AudioClip, AudioListener, AudioRolloffMode): nothing is heard;
// a source holds its settings and whether it is playing (one marked play-on-awake starts as it comes on), and its play position runs with unscaled time.
namespace UnityEngine
{
	public enum AudioRolloffMode { Logarithmic = 0, Linear = 1, Custom = 2 }

	// Clips carry no samples here, so a sound plays until it is stopped.
	public class AudioClip : Object
	{
		internal AudioClip() { }
	}

	public class AudioListener : Behaviour
	{
		public static bool pause;
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1f;
		public float pitch = 1f;
		public bool loop;
		public bool playOnAwake = true;
		public AudioRolloffMode rolloffMode = AudioRolloffMode.Logarithmic;
		public float minDistance = 1f;

		bool m_playing;
		internal bool m_on;  // active and enabled when last seen (play-on-awake starts it as it comes on)
		float m_startTime;   // unscaled time at which the position m_time was reached (or play will start)
		float m_time;

		public bool isPlaying { get { return m_playing; } }

		public float time
		{
			get
			{
				if (!m_playing) return m_time;
				return m_time + Mathf.Max(0f, Time.unscaledTime - m_startTime) * pitch;
			}
			set { m_time = Mathf.Max(0f, value); m_startTime = Time.unscaledTime; }
		}

		public void Play() { PlayDelayed(0f); }

		public void PlayDelayed(float delay)
		{
			// Play restarts a playing source; a stopped one starts from its time.
			if (m_playing) m_time = 0f;
			m_playing = true;
			m_startTime = Time.unscaledTime + delay;
		}

		public void Stop()
		{
			m_playing = false;
			m_time = 0f;
		}
	}
}
