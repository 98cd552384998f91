using UnityEngine;

/// <summary>
/// Swaps the UITexture's material texture for its HD version on screens wider than 1800 px.
/// </summary>
public class AutoHDMaterial : MonoBehaviour {

	public string NewMaterial;
	UITexture thisTexture;

	// Use this for initialization
	void Awake () {
		
		thisTexture = GetComponent<UITexture>();
		
		if (Screen.width>1800)
		{
			Texture2D texture;
			texture = Resources.Load("FondosHD/"+NewMaterial,typeof(Texture2D)) as Texture2D;
			// Writes to the material itself, so other objects sharing that material also change.
			thisTexture.material.mainTexture = texture;
		}
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}	
	
}
