/*
 * Adapts a GUITexture to the screen once at start: at 480 wide or less its pixel inset is halved,
 * above 1050 it is doubled and an HD texture is tried. Widths from 481 to 1050 keep the scene
 * values.
 */
using UnityEngine;

public class Auto3GGUITexture : MonoBehaviour {
	
	public GUITexture texture;
	
	void Start () {
		if(Screen.width <= 480){
			texture.pixelInset = new Rect(texture.pixelInset.x * 0.5f, texture.pixelInset.y * 0.5f, texture.pixelInset.width * 0.5f, texture.pixelInset.height * 0.5f);
		} else if(Screen.width > 1050){
			// The path uses the first character of the loaded level name as the folder.
			Debug.Log("INTENTANDO CARGAR: FondosHD/"+Application.loadedLevelName[0]+"/"+texture.texture.name+"HD");
			// A missing HD resource keeps the texture set in the scene.
			Texture2D hd = Resources.Load("FondosHD/"+Application.loadedLevelName[0]+"/"+texture.texture.name+"HD") as Texture2D;
			if(hd != null) texture.texture = hd;
			texture.pixelInset = new Rect(texture.pixelInset.x*2, texture.pixelInset.y*2, texture.pixelInset.width*2, texture.pixelInset.height*2);
		}
	}
	
	void Update () {
	}
}
