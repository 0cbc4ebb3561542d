// Stand-in for UnityEngine.EventSystems: UIBehaviour (base of the UI components) and EventSystem
// (EventSystem.current and the selected object; the host selects what a tap lands on).
using System;
using System.Collections.Generic;

namespace UnityEngine.EventSystems
{
	public abstract class UIBehaviour : MonoBehaviour
	{
		public virtual bool IsActive() { return isActiveAndEnabled; }
	}

	public class EventSystem : UIBehaviour
	{
		static readonly List<EventSystem> s_systems = new List<EventSystem>();
		GameObject m_selected;

		/// <summary>The first enabled EventSystem, as in Unity; null when none is enabled.</summary>
		public static EventSystem current { get { return s_systems.Count > 0 ? s_systems[0] : null; } }

		public GameObject currentSelectedGameObject { get { return m_selected; } }

		public void SetSelectedGameObject(GameObject selected) { m_selected = selected; }

		protected void OnEnable() { s_systems.Add(this); }
		protected void OnDisable() { s_systems.Remove(this); }
	}
}
