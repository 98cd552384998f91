using UnityEngine;




public class Text : MonoBehaviour {

	

	public GUIStyle  EstiloFuente, EstiloFuenteHD, EstiloFuente3G;

	public Rect  	 Posicion, Posicion3G;

	

	public string[] Texto;

	

	private int Idioma;

	

	public UILabel LabelJapo;

	

	void Start () {

		// The inspector values are percentages of the screen. Screen.width/100f is float
		// division, so width 1024 gives 10.24, and x=5 becomes 51.2 pixels.
		Posicion = new Rect(Screen.width/100f * Posicion.x, Screen.height/100f *  Posicion.y,  Screen.width/100f *  Posicion.width, Screen.height/100f * Posicion.height);
		
		Posicion3G = new Rect(Screen.width/100f * Posicion3G.x, Screen.height/100f *  Posicion3G.y,  Screen.width/100f *  Posicion3G.width, Screen.height/100f * Posicion3G.height);

	}

	

	void OnEnable() {

		

		//Establecmos el idioma por defecto

		Idioma = 0;

		

		// With no current user, the code uses user 0's saved language if one exists. Otherwise it
		// picks from the device language and falls back to English.
		if( GameSaveSystem.GetCurrentUser() == string.Empty ) {

			if( !PlayerPrefs.HasKey( GameSaveSystem.NameForUser(0) + "Language" ) ) {

				// Inglés (0) / Español (1) / Francés (2) / Japonés (3)

				if(Application.systemLanguage.ToString() == "Spanish"){ 

					Idioma = 1;

				} else if (Application.systemLanguage.ToString() == "French"){ 

					Idioma = 2;

				}else if (Application.systemLanguage.ToString() == "Japanese"){ 

					Idioma = 3;

				}else {  

					Idioma = 0;

				}

	

			} else {

				Idioma =  PlayerPrefs.GetInt(GameSaveSystem.NameForUser(0) + "Language");

			}

			

		} else {

			Idioma =  PlayerPrefs.GetInt(GameSaveSystem.GetCurrentUser() + "Language");

		}
		if(Idioma == 3) {
			// Japanese goes through the NGUI label. OnGUI skips drawing it.
			LabelJapo.text = Texto[3];
		}

		

	}

	

	void OnGUI () {
		
		if(Idioma != 3) {
			
			GUI.depth = -2;

			// Ipad Retina 
			if( Screen.width > 1800 ) {
				// Caja de texto
				GUI.Box(Posicion, Texto[Idioma], EstiloFuenteHD);
		
			}
			// Android e iPhone4
			else if( Screen.width > 480 ) {
				// Caja de texto
				GUI.Box(Posicion, Texto[Idioma], EstiloFuente);
		
			}
			else {
				// Caja de texto
				GUI.Box(Posicion3G, Texto[Idioma], EstiloFuente3G);
			}

		}

	

	}
	void OnDisable() {
		if(Idioma == 3) { 
			// Clears the shared label so Japanese text does not stay on screen after disable.
			LabelJapo.text = string.Empty;
		}
	}
	

}
