using UnityEngine;

/// <summary>
/// The component SoundManager puts on its sound objects: StartAudio plays a clip on the object's
/// AudioSource and the object is removed when the clip ends, unless Loop made it loop.
/// </summary>
public class AudioOneShot : MonoBehaviour
{
	AudioSource source;

	/// <summary>
	/// Plays the clip once on this object's AudioSource (added if missing). The object is removed
	/// when the clip has ended; a null clip removes it at once.
	/// </summary>
	public void StartAudio(AudioClip clip)
	{
		source = GetComponent<AudioSource>();
		if (source == null)
		{
			source = gameObject.AddComponent<AudioSource>();
		}
		source.playOnAwake = false;
		source.clip = clip;
		source.loop = false;
		if (clip == null)
		{
			Destroy(gameObject);
			return;
		}
		source.Play();
	}

	/// <summary>
	/// Makes the sound loop, so the object stays until someone destroys it.
	/// </summary>
	public void Loop()
	{
		source.loop = true;
	}

	void Update()
	{
		if (source != null && !source.loop && !source.isPlaying)
		{
			Destroy(gameObject);
		}
	}
}
