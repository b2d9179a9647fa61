// Stand-in for the engine's coroutine handle and yield instructions (WaitForSeconds, WaitForEndOfFrame).
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class YieldInstruction
	{
	}

	/// <summary>Resumes the coroutine once this much scaled time has passed (not in the same frame).</summary>
	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float seconds;

		public WaitForSeconds(float seconds)
		{
			this.seconds = seconds;
		}
	}

	/// <summary>Resumes the coroutine after LateUpdate of the frame.</summary>
	public sealed class WaitForEndOfFrame : YieldInstruction
	{
	}

	/// <summary>A running coroutine; yielding it waits until it ends.</summary>
	public sealed class Coroutine : YieldInstruction
	{
		internal enum Wait { Frame, Seconds, EndOfFrame, Other }

		internal readonly MonoBehaviour owner;
		internal readonly IEnumerator routine;
		internal readonly string name;
		internal readonly bool isInvoke;
		internal bool done;
		internal Wait wait;
		internal double resumeAt;
		internal int frame;
		internal int stamp;
		internal Coroutine waitingOn;
		internal List<Coroutine> waiters;

		internal Coroutine(MonoBehaviour owner, IEnumerator routine, string name, bool isInvoke)
		{
			this.owner = owner;
			this.routine = routine;
			this.name = name;
			this.isInvoke = isInvoke;
		}
	}
}
