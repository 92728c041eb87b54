// Stand-in for the game engine's audio (UnityEngine.AudioSource, AudioClip): plain data, nothing is heard.
using System.Collections.Generic;

namespace UnityEngine
{
	public class AudioClip : Object
	{
		public float length;

		public AudioClip(string name, float length)
		{
			this.name = name;
			this.length = length;
		}
	}

	public class AudioSource : Behaviour
	{
		public static List<string> started = new List<string>();

		public AudioClip clip;
		public float volume = 1f;
		public float pitch = 1f;
		public float time;
		public bool loop;
		bool played;
		float playedAt;
		float playedLength;

		public bool isPlaying
		{
			get
			{
				// Counts clip length only and ignores pitch, unlike Unity, where pitch changes how
				// long playing lasts.
				return played && enabled && gameObject.activeInHierarchy && (loop || Time.time < playedAt + playedLength);
			}
		}

		public void Play()
		{
			if (!enabled || !gameObject.activeInHierarchy || clip == null)
				return;
			played = true;
			playedAt = Time.time;
			playedLength = clip.length;
			started.Add(clip.name);
		}
	}
}
