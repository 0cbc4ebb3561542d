// Stand-in for Unity's UI (UnityEngine.UI: Graphic, MaskableGraphic, Text, Image, Selectable, Button,
// Slider; UnityEngine: Canvas, CanvasRenderer; UnityEngine.Events: UnityEvent, UnityAction): components
// holding their values; a Button's onClick runs its listeners when invoked. Nothing is drawn.
using System;
using System.Collections.Generic;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.Events
{
	public delegate void UnityAction();

	public class UnityEvent
	{
		readonly List<UnityAction> m_listeners = new List<UnityAction>();

		public void AddListener(UnityAction call) { m_listeners.Add(call); }
		public void RemoveListener(UnityAction call) { m_listeners.Remove(call); }
		public void RemoveAllListeners() { m_listeners.Clear(); }

		/// <summary>Runs the listeners in the order they were added.</summary>
		public void Invoke()
		{
			foreach (UnityAction call in m_listeners.ToArray()) call();
		}
	}
}

namespace UnityEngine
{
	public sealed class Canvas : Behaviour
	{
		public float scaleFactor = 1f;
	}

	public sealed class CanvasRenderer : Component
	{
		float m_alpha = 1f;

		public void SetAlpha(float alpha) { m_alpha = alpha; }
		public float GetAlpha() { return m_alpha; }
	}
}

namespace UnityEngine.UI
{
	[RequireComponent(typeof(RectTransform), typeof(CanvasRenderer))]
	public abstract class Graphic : UIBehaviour
	{
		public Color color = Color.white;

		public RectTransform rectTransform { get { return (RectTransform)transform; } }
	}

	public abstract class MaskableGraphic : Graphic
	{
	}

	public class Text : MaskableGraphic
	{
		public string text = "";
	}

	public class Image : MaskableGraphic
	{
		float m_fillAmount = 1f;

		public Sprite sprite;

		/// <summary>Kept between 0 and 1, as in Unity.</summary>
		public float fillAmount { get { return m_fillAmount; } set { m_fillAmount = Mathf.Clamp01(value); } }
	}

	public class Selectable : UIBehaviour
	{
		public bool interactable = true;

		public virtual bool IsInteractable() { return interactable; }
	}

	public class Button : Selectable
	{
		public class ButtonClickedEvent : UnityEvent { }

		public ButtonClickedEvent onClick = new ButtonClickedEvent();
	}

	public class Slider : Selectable
	{
		float m_minValue = 0f, m_maxValue = 1f, m_value = 0f;

		public float minValue { get { return m_minValue; } set { m_minValue = value; this.value = m_value; } }
		public float maxValue { get { return m_maxValue; } set { m_maxValue = value; this.value = m_value; } }

		/// <summary>Kept between minValue and maxValue, as in Unity.</summary>
		public float value { get { return m_value; } set { m_value = Mathf.Clamp(value, m_minValue, m_maxValue); } }
	}
}
