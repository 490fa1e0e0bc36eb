// Stand-in for the Unity engine, written from the game's calls: sounds that play for their length, silently.
using System;
using System.IO;

namespace UnityEngine
{
	public class AudioClip : Object
	{
		public float length { get; private set; }

		public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool _3D, bool stream)
		{
			return new AudioClip { name = name, length = (float)lengthSamples / frequency };
		}

		// Length from a WAV file's header; other sounds count one second.
		internal static AudioClip FromFile(string file)
		{
			AudioClip clip = new AudioClip { length = 1 };
			byte[] b = File.ReadAllBytes(file);
			if (b.Length >= 44 && b[0] == 'R' && b[8] == 'W')
			{
				int byteRate = BitConverter.ToInt32(b, 28);
				int dataSize = BitConverter.ToInt32(b, 40);
				if (byteRate > 0) clip.length = (float)dataSize / byteRate;
			}
			return clip;
		}
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		float vol = 1;
		float startTime = -1;
		bool playing;

		public float volume
		{
			get { return vol; }
			set { vol = Mathf.Clamp01(value); }
		}

		public bool isPlaying
		{
			get { return playing && enabled && clip != null && Time.time < startTime + clip.length; }
		}

		public void Play() { PlayDelayed(0); }

		public void PlayDelayed(float delay)
		{
			if (!enabled || !gameObject.activeInHierarchy || clip == null) return;
			playing = true;
			startTime = Time.time + delay;
		}

		public void Stop() { playing = false; }

		/// <summary>
		/// Pause is the same as Stop here, so a later Play starts the timer over, where Unity
		/// resumes from the pause point.
		/// </summary>
		public void Pause() { playing = false; }
	}
}
