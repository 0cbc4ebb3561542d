// Stand-in for the progress-bar package's bar: holds a value from 0 to 100 and shows it as a percentage in the bar's child Text, if it has one.
using UnityEngine;
using UnityEngine.UI;
using ProgressBar.Utils;

namespace ProgressBar
{
	public class ProgressBarBehaviour : MonoBehaviour, IIncrementable, IDecrementable
	{
		float m_Value;

		public float Value
		{
			get { return m_Value; }
			set
			{
				m_Value = Mathf.Clamp (value, 0f, 100f);
				Text label = GetComponentInChildren<Text> ();
				if (label != null)
					label.text = Mathf.RoundToInt (m_Value) + "%";
			}
		}

		public void IncrementValue (float inc)
		{
			Value += inc;
		}

		public void DecrementValue (float dec)
		{
			Value -= dec;
		}
	}
}
