/*
 * Loads one world asset bundle per process into a static field and raises the static
 * OnBundleDownload event once the bundle is there; later instances skip the download and raise the
 * event at once.
 */
using UnityEngine;
using System.Collections;

public class WorldBundleDownloader : MonoBehaviour {
	
	public delegate void BundleDownloadHandler();
	public static event BundleDownloadHandler OnBundleDownload;
	
	[HideInInspector]
	public static AssetBundle Bundle;
    public string BundleName;
    public string url = "http://www.bundles.example/android/";
	
	// Use this for initialization
	void Start () {
		if(Bundle == null)
		{
			StartCoroutine("Start2");
		}
		else
		{
			if(OnBundleDownload != null)
			{
				OnBundleDownload();
			}
		}
	}
	
	 IEnumerator Start2 () {
        // Version 1 lets Unity serve the bundle from its cache when it is already stored there.
        WWW www = WWW.LoadFromCacheOrDownload(url+BundleName + ".unity3d", 1);
        yield return www;
        // On error Bundle stays null, so the event is not raised.
        if (www.error == null)
            Bundle = www.assetBundle;
        www.Dispose();
		Debug.Log(url+BundleName + ".unity3d");
		if(Bundle != null && OnBundleDownload != null){
			OnBundleDownload();
		}
    }
}
