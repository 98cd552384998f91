using UnityEngine;

public class ScrollingText : MonoBehaviour {
	private float off;
	
	/// <summary>
	/// Indexed by the stored language: 0 English, 1 Spanish, 2 French, 3 Japanese.
	/// </summary>
	public string[] Text;
	public float TextHeight;
	public float Speed;
	
	public GUIStyle Style, Style3G, StyleHD;
	public string LevelToLoad;
	public Texture2D Over;
	
	private bool HideGUI = false;
	
	private int Idioma;
		
	public bool CancelOnTouch = false;
	
	public UILabel JLabel;
	
	public float TextHeightiPadRetina, SpeediPadRetina;
	
	void Start () {
		
		// Forzamos el sonido en este menú
		AudioListener.volume = 1;
		
		//Cargamosel idioma preferido por el usuario
		Idioma =  PlayerPrefs.GetInt(GameSaveSystem.GetCurrentUser() + "Language");
		
		if(Idioma == 3) {
			// Japanese is shown through the NGUI label rather than GUI.Label, and 400 is taken off
			// TextHeight, so the end is reached sooner.
			JLabel.text = Text[3];
			TextHeight -= 400;
		}
		
		
		// Al detectar un iPad con resolución Retina, se desplaza el texto tanto en altura como en velocidad, para este nuevo modelo
		if(Screen.width > 1800) {
			// Runs after the Japanese adjustment, so both changes add up. Speed is replaced, not
			// scaled.
			TextHeight += TextHeightiPadRetina;
			Speed = SpeediPadRetina;
		}
		
		
	}
	
	void Update () {
		
		// Any held touch or click jumps straight to the next scene unless CancelOnTouch is set.
		if( Input.GetMouseButton(0) && !HideGUI && !CancelOnTouch ) { 
			HideGUI = false;
		
			Application.LoadLevel(LevelToLoad);
		}
		
	}
	
	void OnGUI(){
		
		if( !HideGUI ) { 
		
			// Scroll distance depends on elapsed time, so the speed is per second, not per frame.
			// OnGUI runs once per event, so it advances on the repaint only.
			if(Event.current.type == EventType.Repaint)
				off += Time.deltaTime*Speed;
		
			
			if(Idioma != 3) {
				
				// Ipad Retina 
				if( Screen.width > 1800 ) {
					GUI.Label( new Rect(Screen.width*0.05f, Screen.height-off, Screen.width - 200, TextHeight), Text[Idioma], StyleHD);	
				}
				// Android e iPhone4
				else if( Screen.width > 480 ) {
					GUI.Label( new Rect(Screen.width*0.05f, Screen.height-off, Screen.width - 100, TextHeight), Text[Idioma], Style);	
				}
				else {
					// On narrow screens the y position is halved, so the text starts mid-screen
					// and climbs at half rate.
					GUI.Label( new Rect(Screen.width*0.05f, (Screen.height-off)*0.5f, Screen.width - 50, TextHeight), Text[Idioma], Style3G);	
				}
			}
			
			
			// Final de la partida
			float pos = Screen.height + (TextHeight * -0.5f) - off;
			
			// Ipad Retina 
			if( Screen.width > 1800 ) {
			
				if(Screen.height + (TextHeight * -1.5f) - off < -TextHeight) {
					Application.LoadLevel(LevelToLoad);
				}
			}
			// Android e iPhone4
			else if( Screen.width > 480 ) {
			
				// The scene loads once off exceeds Screen.height + 0.5*TextHeight. For example,
				// with height 960 and TextHeight 1000, that is off > 1460.
				if(Screen.height + (TextHeight * -0.5f) - off < -TextHeight) {
					Application.LoadLevel(LevelToLoad);
				}
			}
			else {
				if(Screen.height + (TextHeight * -0.25f) - off < -TextHeight) {
					Application.LoadLevel(LevelToLoad);
				}
			}
		}
	}
}
