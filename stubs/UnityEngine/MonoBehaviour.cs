// Stand-in for the Unity engine's MonoBehaviour: Invoke, InvokeRepeating, CancelInvoke and
// coroutines, run by the frame loop in Engine.cs on scaled time.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class YieldInstruction { }

	public class WaitForSeconds : YieldInstruction
	{
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public class Coroutine : YieldInstruction
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal float resumeAt;
		internal bool done;
	}

	internal class InvokeEntry
	{
		public string name;
		public float due, rate;
	}

	public class MonoBehaviour : Behaviour
	{
		internal readonly List<InvokeEntry> invokes = new List<InvokeEntry>();

		public void Invoke(string methodName, float time) { AddInvoke(methodName, time, -1); }

		public void InvokeRepeating(string methodName, float time, float repeatRate)
		{
			if (repeatRate <= 0.00001f) throw new UnityException("Invoke repeat rate has to be larger than 0.00001F");
			AddInvoke(methodName, time, repeatRate);
		}

		void AddInvoke(string methodName, float time, float rate)
		{
			invokes.Add(new InvokeEntry { name = methodName, due = Time.time + time, rate = rate });
			Engine.invokers.Add(this);
		}

		public void CancelInvoke(string methodName) { invokes.RemoveAll(e => e.name == methodName); }

		/// <summary>Runs the routine at once up to its first yield, then on in the frame loop.</summary>
		public Coroutine StartCoroutine(IEnumerator routine)
		{
			Coroutine c = new Coroutine { owner = this, routine = routine };
			Engine.Step(c);
			if (!c.done) Engine.coroutines.Add(c);
			return c;
		}
		public Coroutine StartCoroutine_Auto(IEnumerator routine) { return StartCoroutine(routine); }
		public void StopAllCoroutines() { foreach (Coroutine c in Engine.coroutines) if (c.owner == this) c.done = true; }
	}
}
