/*
 * On wide screens, Awake swaps the assigned texture for a same-named one from a
 * resolution-specific Resources folder, and OnGUI stretches it over the whole screen.
 */
using UnityEngine;

public class TexturaCompleta : MonoBehaviour {
	
	public Texture2D Textura;
		
	void Awake () {
		
		Texture2D tempTex;
		
		// Widths up to 1000 keep the inspector texture.
		if(Screen.width > 1800){
			tempTex = (Texture2D)Resources.Load("TutorialsHD/" + Textura.name);
			Textura = tempTex;
			tempTex = null;
		}
		else if(Screen.width > 1000){
			tempTex = (Texture2D)Resources.Load("TutorialsiPad/" + Textura.name);
			Textura = tempTex;
			tempTex = null;
		}
		
	}
	
	void Update () {
		
	}
	
	void OnGUI () {
		
		// A failed Resources.Load leaves Textura null, so nothing is drawn.
		if(Textura != null) {
			// Dibujamos la textura con el tamaño de la pantalla
        	GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), Textura);
		}
		
	}
}
