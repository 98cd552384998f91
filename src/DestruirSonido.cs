using System;
using UnityEngine;

public class DestruirSonido : MonoBehaviour
{
	private void Start()
	{
		GameObject gameObject = GameObject.Find("Sonido");
		if (gameObject)
		{
			UnityEngine.Object.Destroy(gameObject);
		}
	}

	private void Update()
	{
	}
}
