/*
 * On start, destroys the scene object named "Sonido" if one exists.
 */
using System;
using UnityEngine;

public class DestruirSonido : MonoBehaviour
{
	private void Start()
	{
		GameObject sonido = GameObject.Find("Sonido");
		if (sonido)
		{
			UnityEngine.Object.Destroy(sonido);
		}
	}

	private void Update()
	{
	}
}
