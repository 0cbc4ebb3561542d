// Stand-in for Unity's coroutine types: YieldInstruction, Coroutine, WaitForSeconds, WaitForEndOfFrame.
// Engine.cs steps the coroutines in the player loop.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class YieldInstruction { }

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal float m_Seconds;
		public WaitForSeconds(float seconds) { m_Seconds = seconds; }
	}

	public sealed class WaitForEndOfFrame : YieldInstruction { }

	public sealed class Coroutine : YieldInstruction
	{
		internal enum Wait { NextFrame, Seconds, EndOfFrame, Other }

		internal MonoBehaviour m_owner;
		internal string m_methodName;
		internal Stack<IEnumerator> m_stack = new Stack<IEnumerator>();
		internal bool m_done;
		internal Wait m_wait;
		internal float m_until;
		internal int m_frame;      // frame in which it last yielded
		internal Coroutine m_other;

		internal Coroutine() { }

		internal bool HasRoutine(IEnumerator e)
		{
			foreach (IEnumerator x in m_stack) if (ReferenceEquals(x, e)) return true;
			return false;
		}

		internal void Stop()
		{
			m_done = true;
			m_stack.Clear();
			if (m_owner != null) m_owner.m_coroutines.Remove(this);
		}
	}
}
