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
		base.StartCoroutine("Start2");
	}

	private IEnumerator Start2()
	{
		for (int i = 0; i < this.BundleNames.Length; i++)
		{
			WWW www = WWW.LoadFromCacheOrDownload(this.url + this.BundleNames[i] + ".unity3d", 1);
			yield return www;
			if (www.error == null && Caching.IsVersionCached(this.url + this.BundleNames[i] + ".unity3d", 1))
			{
				this.Loading[i].spriteName = "gema";
				this.Bundle = www.assetBundle;
				this.Bundle.Unload(true);
			}
			else
			{
				this.Label.text = this.ErrorText;
				yield return new WaitForSeconds(5f);
				Application.LoadLevel("Splash");
			}
		}
		yield return new WaitForSeconds(1f);
		Application.LoadLevel("UsaCascos");
		yield break;
	}
}
