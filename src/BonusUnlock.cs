/*
 * Shows a modal bonus-unlocked message. Start pauses the game and picks the art by language and
 * screen width. FadeIn fades the camera to Background. Show turns drawing on and waits for a
 * click, which fades back, resumes the game and destroys the object. OnGUI draws the centred
 * window and the Text label in one of three screen-width tiers. For language 3 only JLabel, filled
 * by SetText, carries the message. Other languages get the window and text, and have JLabel
 * cleared and the DisableNoJapan objects switched off.
 */
using UnityEngine;

public class BonusUnlock : BaseAIRealTime {
	
	public string TextureName;
	public GUIStyle EstiloTexto;
	public GUIStyle EstiloTexto3G;
	public GUIStyle EstiloTextoHD;
	Texture2D BonusUnlockTexture;
	public Texture2D Background;
	
	/// <summary>
	/// Set on entering Show, so OnGUI draws nothing during the fade in.
	/// </summary>
	bool ShowTexture;
	
	string Text = "Texto de prueba diciendo que has desbloqueado un bonus y esas cosas de la vida de un Clippox. Bla bla blaaaa bla blaaa blaa bla. Lo ves o no?";
	
	int Language;
	public UILabel JLabel;
	
	
	
	//GBA GG
	public GameObject[] DisableNoJapan;
	
	// Use this for initialization
	void Start () {
	
		ChangeState(FadeIn,1f);
		PauseManager.PauseGame();
		Language = PlayerPrefs.GetInt(GameSaveSystem.GetCurrentUser()+"Language");
		if (Language!=3) //PRUEBA - SOLO FUNCIONA EN ESP, ENG, FRA
		{
				JLabel.text = string.Empty;
			
				foreach (GameObject go in DisableNoJapan) 
				{
					go.active = false;
				}
		}
		
		if (Language!=3) // 3 es JAPON
		{
			// Above 1800 pixels the HD window is used whatever TextureName holds. For language 3
			// neither branch runs and BonusUnlockTexture stays null, so OnGUI skips the window and
			// its label.
			if (Screen.width>1800)
			{
				BonusUnlockTexture = (Texture2D)Resources.Load("FondosHD/ventana_desbloqueoHD");
			}
			else
			{
				BonusUnlockTexture = (Texture2D)Resources.Load(TextureName);
			}
		}
	}
	
	// Update is called once per frame
	void Update () {
		
		if (stateAction != null)
		{
		  stateAction();
		}
		
	}
	
	void FadeIn()
	{
		// The camera fade starts only on the state's first call, and never for language 3.
		if (initialising && Language!=3)
		{
			iTween.CameraFadeOrSwapCurrent	(Background,200);
			iTween.CameraFadeTo(iTween.Hash("name","FadeOutBonus","amount",0f,"time",1f));
		}
		if (TimeScale > 1)
		{
			ChangeState(Show,1f);
		}
	}
	
	void Show()
	{
		if (initialising)
		{
			ShowTexture = true;
		}
		
		if (Input.GetMouseButtonDown(0))
		{
			 if (Language!=3) //PRUEBA - SOLO FUNCIONA EN ESP, ENG, FRA
			 {
				iTween.CameraFadeOrSwapCurrent(Background,200);
			 	iTween.CameraFadeFrom(iTween.Hash("name","FadeOutBonus","amount",1f,"time",1f));
			 }
			 PauseManager.ResumeGame();
			 Destroy(gameObject);
		}
	}
	
	
	void OnGUI()
	{
		if (ShowTexture)
		{
			if (Screen.width>1800)
			{
					if (Language!=3) //PRUEBA - SOLO FUNCIONA EN ESP, ENG, FRA
					 {
						GUI.DrawTexture(new Rect(0,0,Screen.width,Screen.height),Background);
					 }
					if (BonusUnlockTexture)
					{
						GUI.DrawTexture(new Rect(Screen.width*0.5f-BonusUnlockTexture.width*0.5f,Screen.height*0.5f-BonusUnlockTexture.height*0.5f,BonusUnlockTexture.width, BonusUnlockTexture.height),BonusUnlockTexture);
						if (Language!=3) //PRUEBA - SOLO FUNCIONA EN ESP, ENG, FRA
						{
					  		GUI.Label(new Rect(Screen.width*0.5f-BonusUnlockTexture.width*0.5f+BonusUnlockTexture.width*0.35f,Screen.height*0.5f-BonusUnlockTexture.height*0.5f+10f,BonusUnlockTexture.width*0.6f,BonusUnlockTexture.height*0.8f),Text,EstiloTextoHD);
						}
					}
			}
			else if (Screen.width>480)
			{
					if (Language!=3) //PRUEBA - SOLO FUNCIONA EN ESP, ENG, FRA
					 {
						GUI.DrawTexture(new Rect(0,0,Screen.width,Screen.height),Background);
					 }
					if (BonusUnlockTexture)
					{
						GUI.DrawTexture(new Rect(Screen.width*0.5f-BonusUnlockTexture.width*0.5f,Screen.height*0.5f-BonusUnlockTexture.height*0.5f,BonusUnlockTexture.width, BonusUnlockTexture.height),BonusUnlockTexture);
						if (Language!=3) //PRUEBA - SOLO FUNCIONA EN ESP, ENG, FRA
						{
					  		GUI.Label(new Rect(Screen.width*0.5f-BonusUnlockTexture.width*0.5f+BonusUnlockTexture.width*0.35f,Screen.height*0.5f-BonusUnlockTexture.height*0.5f+10f,BonusUnlockTexture.width*0.6f,BonusUnlockTexture.height*0.8f),Text,EstiloTexto);
						}
					}
			}
			else
			{
					if (Language!=3) //PRUEBA - SOLO FUNCIONA EN ESP, ENG, FRA
					{
						GUI.DrawTexture(new Rect(0,0,Screen.width,Screen.height),Background);
					}
					if (BonusUnlockTexture)
					{
						// The smallest tier draws the window at half size, centred. Example: a
						// 400x300 texture on a 480x320 screen is drawn 200x150 at (140, 85). The
						// label then starts 68 px in (0.17 of the full width) and 5 px down, and
						// is 120x135.
						GUI.DrawTexture(new Rect(Screen.width*0.5f-BonusUnlockTexture.width*0.25f,Screen.height*0.5f-BonusUnlockTexture.height*0.25f,BonusUnlockTexture.width*0.5f, BonusUnlockTexture.height*0.5f),BonusUnlockTexture);
						if (Language!=3) //PRUEBA - SOLO FUNCIONA EN ESP, ENG, FRA
						 {
					  		GUI.Label(new Rect(Screen.width*0.5f-BonusUnlockTexture.width*0.25f+BonusUnlockTexture.width*0.17f,Screen.height*0.5f-BonusUnlockTexture.height*0.25f+5f,BonusUnlockTexture.width*0.3f,BonusUnlockTexture.height*0.45f),Text,EstiloTexto3G);
						}
					}
			}
    
		}
	}
	
	public void SetText(string newText)
	{
		// Reads the language itself, so the result does not depend on whether Start has run. Text
		// is stored for OnGUI in every case, while JLabel shows it only for language 3.
		Language = PlayerPrefs.GetInt(GameSaveSystem.GetCurrentUser()+"Language");
		Text = newText;
		
		if (JLabel != null) {
			if(Language==3){ // 3 es JAPON
				JLabel.text = Text;
			} else {
	      JLabel.text = string.Empty;
	    }
		}
	}
	
}
