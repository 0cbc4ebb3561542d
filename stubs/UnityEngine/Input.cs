// Stand-in for UnityEngine.Input, Touch and TouchPhase: the values come from the host (axes, buttons,
// keys, mouse, touches, tilt), set between frames; Engine.Frame calls Input.EndFrame at the end of a frame.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum TouchPhase { Began = 0, Moved = 1, Stationary = 2, Ended = 3, Canceled = 4 }

	public struct Touch
	{
		public int fingerId { get; set; }
		public Vector2 position { get; set; }
		public TouchPhase phase { get; set; }
	}

	public static class Input
	{
		// A named control (button or key): held, pressed this frame (Down), released this frame (Up).
		sealed class Controls
		{
			readonly HashSet<string> held = new HashSet<string>();
			readonly HashSet<string> down = new HashSet<string>();
			readonly HashSet<string> up = new HashSet<string>();
			readonly HashSet<string> releaseAfterFrame = new HashSet<string>();

			public bool Held(string name) { return held.Contains(name); }
			public bool Down(string name) { return down.Contains(name); }
			public bool Up(string name) { return up.Contains(name); }

			public void Set(string name, bool value)
			{
				releaseAfterFrame.Remove(name);
				if (value && held.Add(name)) down.Add(name);
				else if (!value && held.Remove(name)) up.Add(name);
			}

			// Down and held for the next frame, released after it.
			public void Press(string name)
			{
				Set(name, true);
				releaseAfterFrame.Add(name);
			}

			public void EndFrame()
			{
				down.Clear();
				up.Clear();
				foreach (string name in releaseAfterFrame)
					if (held.Remove(name)) up.Add(name);
				releaseAfterFrame.Clear();
			}

			public void Clear()
			{
				held.Clear(); down.Clear(); up.Clear(); releaseAfterFrame.Clear();
			}
		}

		static readonly Dictionary<string, float> s_axes = new Dictionary<string, float>();
		static readonly Controls s_buttons = new Controls();
		static readonly Controls s_keys = new Controls();
		static readonly Controls s_mouse = new Controls();
		static readonly List<Touch> s_touches = new List<Touch>();
		static Vector3 s_mousePosition;
		static Vector3 s_acceleration;

		// ---- What the scripts read ----
		public static float GetAxis(string axisName)
		{
			float v;
			return s_axes.TryGetValue(axisName, out v) ? v : 0f;
		}

		public static bool GetButtonDown(string buttonName) { return s_buttons.Down(buttonName); }

		public static bool GetKey(string name) { return s_keys.Held(name); }
		public static bool GetKeyDown(string name) { return s_keys.Down(name); }
		public static bool GetKeyUp(string name) { return s_keys.Up(name); }

		public static bool GetMouseButtonDown(int button) { return s_mouse.Down(button.ToString()); }
		public static bool GetMouseButtonUp(int button) { return s_mouse.Up(button.ToString()); }
		public static Vector3 mousePosition { get { return s_mousePosition; } }

		public static int touchCount { get { return s_touches.Count; } }
		public static Touch GetTouch(int index)
		{
			if (index < 0 || index >= s_touches.Count) throw new ArgumentException("Index out of bounds.");
			return s_touches[index];
		}

		public static Vector3 acceleration { get { return s_acceleration; } }

		/// <summary>Unity's reset: axes back to 0, every held button, key and mouse button released.</summary>
		public static void ResetInputAxes()
		{
			s_axes.Clear();
			s_buttons.Clear();
			s_keys.Clear();
			s_mouse.Clear();
		}

		// ---- Host-facing setters ----
		/// <summary>The axis keeps this value until set again.</summary>
		public static void SetAxis(string axisName, float value) { s_axes[axisName] = value; }

		/// <summary>The button is Down during the next frame and released after it.</summary>
		public static void PressButton(string buttonName) { s_buttons.Press(buttonName); }

		/// <summary>Holds (true) or releases (false) a key; Down/Up show on the next frame.</summary>
		public static void SetKey(string name, bool held) { s_keys.Set(name, held); }

		/// <summary>The key is Down during the next frame and released after it.</summary>
		public static void PressKey(string name) { s_keys.Press(name); }

		/// <summary>Moves the mouse; down presses button 0 (Down next frame), up releases it (Up next frame).</summary>
		public static void SetMouse(Vector2 position, bool down)
		{
			s_mousePosition = new Vector3(position.x, position.y, 0f);
			s_mouse.Set("0", down);
		}

		/// <summary>Replaces the touches on the screen (no touches: none held).</summary>
		public static void SetTouches(params Touch[] touches)
		{
			s_touches.Clear();
			if (touches != null) s_touches.AddRange(touches);
		}

		/// <summary>Sets the touch of that finger (added if new); Ended/Canceled ones are removed after the next frame.</summary>
		public static void SetTouch(int fingerId, Vector2 position, TouchPhase phase)
		{
			Touch t = new Touch { fingerId = fingerId, position = position, phase = phase };
			int i = s_touches.FindIndex(x => x.fingerId == fingerId);
			if (i >= 0) s_touches[i] = t;
			else s_touches.Add(t);
		}

		public static void SetAcceleration(Vector3 acceleration) { s_acceleration = acceleration; }

		// ---- End of frame (Engine.Frame) ----
		internal static void EndFrame()
		{
			s_buttons.EndFrame();
			s_keys.EndFrame();
			s_mouse.EndFrame();
			// A finger that began or moved and is not moved again stays still; one lifted is gone.
			for (int i = s_touches.Count - 1; i >= 0; i--)
			{
				Touch t = s_touches[i];
				if (t.phase == TouchPhase.Ended || t.phase == TouchPhase.Canceled) s_touches.RemoveAt(i);
				else if (t.phase != TouchPhase.Stationary)
				{
					t.phase = TouchPhase.Stationary;
					s_touches[i] = t;
				}
			}
		}
	}
}
