// Stand-in for the Unity engine: audio keeps what plays (no sound) and lists each clip it starts.
using System.Collections.Generic;

namespace UnityEngine
{
	public class AudioClip : Object
	{
	}

	public class AudioSource : Behaviour
	{
		public static List<string> started = new List<string>();
		public AudioClip clip;
		public bool loop;
		public bool isPlaying;
		float level = 1;

		public float volume
		{
			get { return level; }
			set { level = System.Math.Clamp(value, 0f, 1f); }
		}

		public void Play()
		{
			isPlaying = true;
			started.Add(clip == null ? "none" : clip.name);
		}

		public void Stop()
		{
			isPlaying = false;
		}

		public void PlayOneShot(AudioClip clip)
		{
			started.Add(clip == null ? "none" : clip.name);
		}

		public void PlayOneShot(AudioClip clip, float volumeScale)
		{
			PlayOneShot(clip);
		}
	}
}
