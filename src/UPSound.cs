using UnityEngine;

/// <summary>
/// Fire-and-forget sounds. Each call makes a short-lived object with an AudioSource, plays the
/// clip on it and removes the object when the clip ends. The object is returned so the caller
/// can cut the sound early by destroying it. A missing clip plays nothing and returns null.
/// </summary>
public static class UPSound
{
	/// <summary>
	/// Plays the clip at full volume where the main camera is (a 2D sound).
	/// </summary>
	public static GameObject PlayOneShot(AudioClip clip)
	{
		return PlayOneShot(clip, 1f);
	}

	/// <summary>
	/// Plays the clip at that volume where the main camera is (a 2D sound).
	/// </summary>
	public static GameObject PlayOneShot(AudioClip clip, float volume)
	{
		GameObject go = Crear(clip, volume);
		if (go == null)
		{
			return null;
		}
		Camera cam = Camera.main;
		if (cam != null)
		{
			go.transform.position = cam.transform.position;
		}
		return Reproducir(go);
	}

	/// <summary>
	/// Plays the clip at that volume from a point of the world.
	/// </summary>
	public static GameObject PlayOneShot(AudioClip clip, float volume, Vector3 position)
	{
		GameObject go = Crear(clip, volume);
		if (go == null)
		{
			return null;
		}
		go.transform.position = position;
		return Reproducir(go);
	}

	/// <summary>
	/// Plays the clip at that volume from a point of the world, fading with distance by that
	/// roll-off mode between minDistance and maxDistance.
	/// </summary>
	public static GameObject PlayOneShot(AudioClip clip, float volume, Vector3 position, AudioRolloffMode rolloff, float minDistance, float maxDistance)
	{
		GameObject go = Crear(clip, volume);
		if (go == null)
		{
			return null;
		}
		go.transform.position = position;
		Atenuar(go.audio, rolloff, minDistance, maxDistance);
		return Reproducir(go);
	}

	/// <summary>
	/// Plays the clip at that volume from that transform, following it while it sounds, fading
	/// with distance by that roll-off mode between minDistance and maxDistance.
	/// </summary>
	public static GameObject PlayOneShot(AudioClip clip, float volume, Transform source, AudioRolloffMode rolloff, float minDistance, float maxDistance)
	{
		GameObject go = Crear(clip, volume);
		if (go == null)
		{
			return null;
		}
		Seguir(go, source);
		Atenuar(go.audio, rolloff, minDistance, maxDistance);
		return Reproducir(go);
	}

	/// <summary>
	/// Plays the clip loaded from Resources at that path (e.g. "Audio/Gema") at full volume.
	/// </summary>
	public static GameObject PlayOneShot(string path)
	{
		return PlayOneShot(Cargar(path), 1f);
	}

	/// <summary>
	/// Plays the clip loaded from Resources at that path at that volume.
	/// </summary>
	public static GameObject PlayOneShot(string path, float volume)
	{
		return PlayOneShot(Cargar(path), volume);
	}

	/// <summary>
	/// Plays the clip loaded from Resources at that path at that volume from that transform,
	/// following it while it sounds.
	/// </summary>
	public static GameObject PlayOneShot(string path, float volume, Transform source)
	{
		GameObject go = Crear(Cargar(path), volume);
		if (go == null)
		{
			return null;
		}
		Seguir(go, source);
		return Reproducir(go);
	}

	// The clip at that Resources path, or null (with a warning) if there is none.
	static AudioClip Cargar(string path)
	{
		AudioClip clip = Resources.Load(path) as AudioClip;
		if (clip == null)
		{
			Debug.LogWarning("UPSound: no audio clip at " + path);
		}
		return clip;
	}

	// A new object with an AudioSource holding the clip, not yet playing; null without a clip.
	static GameObject Crear(AudioClip clip, float volume)
	{
		if (clip == null)
		{
			return null;
		}
		GameObject go = new GameObject("OneShot " + clip.name);
		AudioSource source = go.AddComponent<AudioSource>();
		source.playOnAwake = false;
		source.loop = false;
		source.clip = clip;
		source.volume = volume;
		return go;
	}

	static void Seguir(GameObject go, Transform source)
	{
		if (source == null)
		{
			return;
		}
		go.transform.position = source.position;
		go.transform.parent = source;
	}

	static void Atenuar(AudioSource source, AudioRolloffMode rolloff, float minDistance, float maxDistance)
	{
		source.rolloffMode = rolloff;
		source.minDistance = minDistance;
		source.maxDistance = maxDistance;
	}

	// Plays and schedules the object's removal for when the clip ends.
	static GameObject Reproducir(GameObject go)
	{
		AudioSource source = go.audio;
		source.Play();
		Object.Destroy(go, source.clip.length);
		return go;
	}
}
