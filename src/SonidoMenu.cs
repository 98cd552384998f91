/*
 * On start, removes BSOPlayer and all SoundManager sounds, then mutes the listener if the current
 * user's SoundOn preference is 1.
 */
using System;
using UnityEngine;

public class SonidoMenu : MonoBehaviour
{
	private void Start()
	{
		GameObject bsoPlayer = GameObject.Find("BSOPlayer");
		if (bsoPlayer)
		{
			UnityEngine.Object.Destroy(bsoPlayer);
		}
		SoundManager.KillAll();
		// GetInt returns 0 for a missing key, so an unset preference leaves the volume unchanged.
		if (PlayerPrefs.GetInt(GameSaveSystem.GetCurrentUser() + "SoundOn") == 1)
		{
			AudioListener.volume = 0f;
		}
	}

	private void Update()
	{
	}
}
