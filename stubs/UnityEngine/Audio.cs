// Engine stand-in: audio. Nothing is heard; a source knows what it plays and for how long.
namespace UnityEngine
{
	public enum AudioRolloffMode { Logarithmic, Linear, Custom }

	public class AudioClip : Object
	{
		public float length;
		/// <summary>A blank placeholder clip of that name and length in seconds.</summary>
		public AudioClip(string name, float length = 1f) { this.name = name; this.length = length; }
	}

	public static class AudioListener
	{
		public static float volume = 1f;
	}


	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool loop;
		public bool playOnAwake = true;
		public float volume = 1f;
		public float minDistance = 1f;
		public float maxDistance = 500f;
		public AudioRolloffMode rolloffMode;
		/// <summary>Every clip played through PlayOneShot, in order.</summary>
		public readonly System.Collections.Generic.List<AudioClip> oneShots = new System.Collections.Generic.List<AudioClip>();
		bool playing, paused;
		float startedAt, pausedAt;

		public float time
		{
			get { return !playing ? 0f : paused ? pausedAt : Time.realtimeSinceStartup - startedAt; }
			set { startedAt = Time.realtimeSinceStartup - value; pausedAt = value; }
		}
		/// <summary>True from Play until the clip's length has passed (always, while looping), but not while paused.</summary>
		public bool isPlaying
		{
			get { return playing && !paused && clip != null && (loop || time < clip.length); }
		}
		public void Play() { playing = true; paused = false; startedAt = Time.realtimeSinceStartup; }
		public void Stop() { playing = false; paused = false; }
		public void Pause() { if (playing && !paused) { pausedAt = time; paused = true; } }
		public void PlayOneShot(AudioClip c) { oneShots.Add(c); }
		public void PlayOneShot(AudioClip c, float volumeScale) { oneShots.Add(c); }
	}
}
