using System;
using UnityEngine;

public class SonidoMenu : MonoBehaviour
{
	private void Start()
	{
		GameObject gameObject = GameObject.Find("BSOPlayer");
		if (gameObject)
		{
			UnityEngine.Object.Destroy(gameObject);
		}
		SoundManager.KillAll();
		if (PlayerPrefs.GetInt(GameSaveSystem.GetCurrentUser() + "SoundOn") == 1)
		{
			AudioListener.volume = 0f;
		}
	}

	private void Update()
	{
	}
}
