/*
 * Downloads a single model bundle at version 1, or reads it from the cache. On success it loads
 * scene index 1.
 */
using System.Collections;
using UnityEngine;

public class Download3DArt : MonoBehaviour
{
	private string url = "http://models.example/3dModels.unity3d";

	private void Start()
	{
		StartCoroutine("Start2");
	}

	private IEnumerator Start2()
	{
		WWW www = WWW.LoadFromCacheOrDownload(url, 1);
		yield return www;
		if (www.error == null)
			Application.LoadLevel(1);
	}
}
