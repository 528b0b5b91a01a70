// Stand-in for the Unity engine's legacy Animation, plain: named clips of a set length; the time of
// the playing state advances by deltaTime x speed. No pose is computed.
using System.Collections.Generic;

namespace UnityEngine
{
	public class AnimationClip : Object
	{
		public float length = 1f;
	}

	public class AnimationState
	{
		public string name;
		public float time;
		public float speed = 1f;
		public float length;
		internal bool playing;
	}

	public class Animation : Behaviour
	{
		[SerializeField] private List<AnimationClip> _clips = new List<AnimationClip>();
		private Dictionary<string, AnimationState> _states;

		public AnimationClip clip;

		public void AddClip(AnimationClip clip, string newName)
		{
			clip.name = newName;
			_clips.Add(clip);
			_states = null;
		}

		private Dictionary<string, AnimationState> States
		{
			get
			{
				if (_states == null)
				{
					_states = new Dictionary<string, AnimationState>();
					foreach (var c in _clips) _states[c.name] = new AnimationState { name = c.name, length = c.length };
				}
				return _states;
			}
		}

		public AnimationState this[string name] { get { return States[name]; } }

		public AnimationClip GetClip(string name) { return _clips.Find(c => c.name == name); }

		/// <summary>
		/// Switches to the clip at once and ignores fadeLength, whereas Unity blends into it over
		/// that many seconds.
		/// </summary>
		public void CrossFade(string name, float fadeLength) { Play(name); }

		public void Play() { if (clip != null) Play(clip.name); }

		public void Play(string name)
		{
			foreach (var state in States.Values) state.playing = state.name == name;
		}

		public void Stop()
		{
			foreach (var state in States.Values)
			{
				state.playing = false;
				state.time = 0f;
			}
		}

		internal static void AdvanceAll(float deltaTime)
		{
			foreach (var go in EngineLoop.SceneObjects())
			{
				if (!go.activeInHierarchy) continue;
				var animation = go.GetComponent<Animation>();
				if (animation == null || !animation.enabled || animation._states == null) continue;
				// A state stays playing with its time running past its length, whereas Unity stops
				// a clip that does not loop at its end.
				foreach (var state in animation._states.Values)
					if (state.playing) state.time += deltaTime * state.speed;
			}
		}
	}
}
