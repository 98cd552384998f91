/*
 * While enabled, it listens for WorldBundleDownloader's download event and then sets the
 * material's main texture to the bundle asset named TextureName.
 */
using UnityEngine;

public class LoadTextureFromBundle : MonoBehaviour
{
	public Material material;

	public string TextureName;

	private void OnEnable()
	{
		WorldBundleDownloader.OnBundleDownload += OnBundleDownload;
	}

	private void OnBundleDownload()
	{
		if (WorldBundleDownloader.Bundle != null)
		{
			material.mainTexture = (Texture2D)WorldBundleDownloader.Bundle.Load(TextureName);
		}
	}

	/// <summary>
	/// Unsubscribing here stops the static event from calling a disabled component.
	/// </summary>
	private void OnDisable()
	{
		WorldBundleDownloader.OnBundleDownload -= OnBundleDownload;
	}
}
