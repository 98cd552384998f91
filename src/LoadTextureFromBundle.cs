using UnityEngine;

public class LoadTextureFromBundle : MonoBehaviour
{
	public Material material;

	public string TextureName;

	private void OnEnable()
	{
		WorldBundleDownloader.OnBundleDownload += new WorldBundleDownloader.BundleDownloadHandler(this.OnBundleDownload);
	}

	private void OnBundleDownload()
	{
		if (WorldBundleDownloader.Bundle != null)
		{
			this.material.mainTexture = (Texture2D)WorldBundleDownloader.Bundle.Load(this.TextureName);
		}
	}

	private void OnDisable()
	{
		WorldBundleDownloader.OnBundleDownload -= new WorldBundleDownloader.BundleDownloadHandler(this.OnBundleDownload);
	}
}
