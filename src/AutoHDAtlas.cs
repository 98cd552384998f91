using UnityEngine;

/// <summary>
/// On screens wider than 1800 px, redirects the reference atlas to one loaded from Resources.
/// </summary>
public class AutoHDAtlas : MonoBehaviour {
	
	public string HDAtlasName;
	public UIAtlas ReferenceAtlas;
	public bool HD;

	// Use this for initialization
	void Awake () {
		
		//Si el ancho de pantalla supera los 1800 se carga el atlas HD
		if (Screen.width > 1800)
		{
			UIAtlas atlas;
			if (HD)
			{
				atlas = Resources.Load("AtlasHD/"+HDAtlasName,typeof(UIAtlas)) as UIAtlas;
			}
			else
			{
				atlas = Resources.Load("Atlas/"+HDAtlasName,typeof(UIAtlas)) as UIAtlas;
			}
			// Setting the replacement makes every widget using the reference atlas draw with the
			// loaded one.
			ReferenceAtlas.replacement = atlas;
		}
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}	
	
}
