/*
 * Plays audio through shared static objects. Named loops from Resources/Audio sit under one
 * persistent SoundManager parent, and the background track uses one BSOPlayer object whose
 * AudioSource is held in In. Objects are found by name, so names act as keys.
 */
using System;
using UnityEngine;

public static class SoundManager
{
	public static GameObject ParentReference;

	public static GameObject BSOPlayer;

	public static AudioSource In;

	public static AudioSource Out;

	public static GameObject OneShotPrefab;

	/// <summary>
	/// Creates the parent on first use and keeps it across scene loads. A child named after the
	/// clip is added only when no object of that name exists, so repeated calls do not stack
	/// copies.
	/// </summary>
	public static void PlayAudio(string Name)
	{
		if (!GameObject.Find("SoundManager"))
		{
			SoundManager.ParentReference = new GameObject();
			SoundManager.ParentReference.name = "SoundManager";
			UnityEngine.Object.DontDestroyOnLoad(SoundManager.ParentReference);
		}
		if (!GameObject.Find(Name))
		{
			GameObject gameObject = new GameObject();
			gameObject.AddComponent<AudioSource>();
			gameObject.audio.clip = Resources.Load("Audio/" + Name) as AudioClip;
			gameObject.audio.loop = true;
			gameObject.audio.Play();
			gameObject.transform.parent = SoundManager.ParentReference.transform;
			gameObject.name = Name;
		}
	}

	public static void PlayAudioBSO(string Name, float Volume)
	{
		// Reuses an existing BSOPlayer; Volume and looping are set only when the object is created
		// here.
		SoundManager.BSOPlayer = GameObject.Find("BSOPlayer");
		if (!SoundManager.BSOPlayer)
		{
			SoundManager.BSOPlayer = new GameObject();
			SoundManager.BSOPlayer.name = "BSOPlayer";
			SoundManager.In = SoundManager.BSOPlayer.AddComponent<AudioSource>();
			SoundManager.BSOPlayer.AddComponent<BSOPlayer>();
			SoundManager.In.audio.volume = Volume;
			SoundManager.In.loop = true;
		}
		// Asking for the playing name again leaves the track running. For example, two calls with
		// "Menu" start it once, while a different name restarts from zero.
		if (SoundManager.In.clip)
		{
			if (SoundManager.In.clip.name != Name)
			{
				SoundManager.In.clip = (Resources.Load("Audio/" + Name) as AudioClip);
				SoundManager.In.time = 0f;
				SoundManager.In.Play();
			}
		}
		else
		{
			SoundManager.In.clip = (Resources.Load("Audio/" + Name) as AudioClip);
			SoundManager.In.time = 0f;
			SoundManager.In.Play();
		}
		// The fade-in message is sent on every call, even when the track did not change.
		SoundManager.BSOPlayer.SendMessage("FADEIN");
	}

	public static GameObject PlayAudioLoop(AudioClip clip, int Loops)
	{
		GameObject gameObject = new GameObject();
		gameObject.AddComponent<AudioOneShot>();
		// Only -1 starts playback; any other count returns an object with nothing started.
		if (Loops == -1)
		{
			gameObject.SendMessage("StartAudio", clip);
			gameObject.SendMessage("Loop");
		}
		return gameObject;
	}

	public static GameObject PlayAudioOneShot(AudioClip clip)
	{
		GameObject gameObject = new GameObject();
		gameObject.AddComponent<AudioOneShot>();
		gameObject.SendMessage("StartAudio", clip);
		return gameObject;
	}

	public static void KillByName(string Name)
	{
	}

	public static void KillAll()
	{
		if (SoundManager.ParentReference)
		{
			UnityEngine.Object.Destroy(SoundManager.ParentReference);
		}
		else if (GameObject.Find("SoundManager"))
		{
			SoundManager.ParentReference = GameObject.Find("SoundManager");
			UnityEngine.Object.Destroy(SoundManager.ParentReference);
		}
	}
}
