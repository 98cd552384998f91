using UnityEngine;

public class WorldBundleUnloader : MonoBehaviour 
{

	// Use this for initialization
	void Start () 
	{
		if (WorldBundleDownloader.Bundle != null)
		{
			WorldBundleDownloader.Bundle.Unload(true);
			WorldBundleDownloader.Bundle = null;
		}
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}
}
