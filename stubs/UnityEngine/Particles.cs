// Stand-in for Unity's ParticleSystem: no particles are simulated; the system holds its modules' values
// (emission on or off, start colour), written through the module structs as in Unity.
namespace UnityEngine
{
	public class ParticleSystem : Component
	{
		bool m_emissionEnabled = true;
		MinMaxGradient m_startColor = Color.white;

		public struct MinMaxGradient
		{
			Color m_color;

			public MinMaxGradient(Color color) { m_color = color; }

			public Color color { get { return m_color; } set { m_color = value; } }

			public static implicit operator MinMaxGradient(Color color) { return new MinMaxGradient(color); }
		}

		// The module structs are views on their system: setting a property writes to the system.
		public struct EmissionModule
		{
			internal ParticleSystem m_system;

			public bool enabled
			{
				get { return m_system.m_emissionEnabled; }
				set { m_system.m_emissionEnabled = value; }
			}
		}

		public struct MainModule
		{
			internal ParticleSystem m_system;

			public MinMaxGradient startColor
			{
				get { return m_system.m_startColor; }
				set { m_system.m_startColor = value; }
			}
		}

		public EmissionModule emission { get { return new EmissionModule { m_system = this }; } }
		public MainModule main { get { return new MainModule { m_system = this }; } }
	}
}
