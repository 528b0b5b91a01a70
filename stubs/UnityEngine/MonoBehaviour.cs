// Stand-in for the Unity engine: MonoBehaviour, coroutines and Invoke.
using System.Collections;
using System.Reflection;

namespace UnityEngine
{
	public class MonoBehaviour : Behaviour
	{
		internal bool started;

		public Coroutine StartCoroutine(IEnumerator routine)
		{
			if (!gameObject.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because " + name + " is inactive");
				return null;
			}
			var coroutine = new Coroutine(this, routine);
			EngineLoop.coroutines.Add(coroutine);
			coroutine.Step();
			return coroutine;
		}

		public Coroutine StartCoroutine(string methodName)
		{
			var method = EngineLoop.FindMethod(GetType(), methodName);
			return StartCoroutine((IEnumerator)method.Invoke(this, null));
		}

		public void Invoke(string methodName, float time)
		{
			EngineLoop.invokes.Add(new Invocation { owner = this, method = methodName, due = EngineLoop.time + time });
		}
	}

	internal class Invocation
	{
		public MonoBehaviour owner;
		public string method;
		public double due;
	}

	public class YieldInstruction { }

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public sealed class WaitForEndOfFrame : YieldInstruction { }

	/// <summary>A running coroutine: resumed by the frame loop when what it yielded is over.</summary>
	public sealed class Coroutine : YieldInstruction
	{
		internal readonly MonoBehaviour owner;
		private readonly IEnumerator _routine;
		internal bool done;
		internal bool atEndOfFrame;
		private long _resumeFrame;
		private double _resumeTime;
		private Coroutine _waitingFor;

		internal Coroutine(MonoBehaviour owner, IEnumerator routine)
		{
			this.owner = owner;
			_routine = routine;
		}

		internal bool Ready(bool endOfFrame)
		{
			if (done || atEndOfFrame != endOfFrame) return false;
			if (endOfFrame) return true;
			if (_waitingFor != null) return _waitingFor.done;
			return EngineLoop.frameCount >= _resumeFrame && EngineLoop.time >= _resumeTime - 1e-9;
		}

		internal void Step()
		{
			_waitingFor = null;
			atEndOfFrame = false;
			if (!_routine.MoveNext())
			{
				done = true;
				return;
			}
			_resumeFrame = EngineLoop.frameCount + 1;
			_resumeTime = 0;
			switch (_routine.Current)
			{
				case WaitForSeconds wait: _resumeTime = EngineLoop.time + wait.seconds; break;
				case WaitForEndOfFrame _: atEndOfFrame = true; break;
				case Coroutine nested: _waitingFor = nested; break;
			}
		}
	}
}
