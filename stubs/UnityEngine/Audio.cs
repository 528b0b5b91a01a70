// Stand-in for the Unity engine's audio, plain: sources play clips of a set length and stop at the
// end unless they loop. No sound is made.
using System.Collections.Generic;

namespace UnityEngine
{
	public class AudioClip : Object
	{
		public float length = 1f;
	}

	public class AudioSource : Behaviour
	{
		internal static readonly List<AudioSource> playing = new List<AudioSource>();

		public AudioClip clip;
		public float volume = 1f;
		public float pitch = 1f;
		public bool loop;
		private float _time;

		public bool isPlaying { get { return playing.Contains(this); } }

		public void Play()
		{
			_time = 0f;
			if (clip != null && !playing.Contains(this)) playing.Add(this);
		}

		public void Stop() { playing.Remove(this); }

		internal static void AdvanceAll(float deltaTime)
		{
			foreach (var source in playing.ToArray())
			{
				if (IsNull(source)) { playing.Remove(source); continue; }
				source._time += deltaTime * source.pitch;
				if (!source.loop && source._time >= source.clip.length) playing.Remove(source);
			}
		}
	}
}
