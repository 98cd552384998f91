/*
 * Downloads each bundle in BundleNames in order, caching it at version 1, then loads the UsaCascos
 * scene. A failed or uncached bundle shows ErrorText and returns to Splash after five seconds.
 */
using System.Collections;
using UnityEngine;

public class Download : MonoBehaviour
{
	private AssetBundle Bundle;

	public string[] BundleNames;

	public UISprite[] Loading;

	public UILabel Label;

	public string ErrorText;

	private string url = "http://downloads.example/android/";

	private void Start()
	{
		StartCoroutine("Start2");
	}

	private IEnumerator Start2()
	{
		for (int i = 0; i < BundleNames.Length; i++)
		{
			// Loading[i] is paired with BundleNames[i], so Loading needs at least as many entries.
			WWW www = WWW.LoadFromCacheOrDownload(url + BundleNames[i] + ".unity3d", 1);
			yield return www;
			if (www.error == null && Caching.IsVersionCached(url + BundleNames[i] + ".unity3d", 1))
			{
				Loading[i].spriteName = "gema";
				Bundle = www.assetBundle;
				// Unload(true) also frees the assets loaded from the bundle.
				Bundle.Unload(true);
			}
			else
			{
				Label.text = ErrorText;
				yield return new WaitForSeconds(5f);
				Application.LoadLevel("Splash");
			}
		}
		yield return new WaitForSeconds(1f);
		Application.LoadLevel("UsaCascos");
	}
}
