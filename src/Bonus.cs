/*
 * Shows an unlock screen for a bonus image the first time that bonus is reached. UnlockBonus
 * enters Unlock. Unlock marks the bonus as seen in PlayerPrefs, then FadeIn fades the camera, and
 * Show displays the image until a touch, ending in emptystate. If the bonus was already unlocked,
 * Unlock goes straight to emptystate.
 */
using UnityEngine;

public class Bonus : BaseAIRealTime 
{
	public int BonusID;
	public UnityEngine.GUIStyle EstiloTexto;
	public UnityEngine.GUIStyle EstiloTexto3G;
	public UnityEngine.GUIStyle EstiloTextoHD;
	public Texture2D Textura;
	private bool Draw = false;
	public string[] Texto;
	public Texture2D Background = null;
	private bool ShowTexture = false;
	private int Idioma;
	public UILabel JLabel;
	public GameObject[] ActiveGO;

	private void Awake()
	{
		// Idioma is read under a per-user key. Language 3 shows its text through JLabel and the
		// ActiveGO objects, not through OnGUI.
		Idioma = PlayerPrefs.GetInt(GameSaveSystem.GetCurrentUser()+"Language");
		if (Idioma == 3)
			JLabel.text = Texto[Idioma];

		// Screens wider than 1800 pixels load the HD window texture in place of the assigned one.
		if (Screen.width > 1800)
			Textura = Resources.Load("FondosHD/ventana_desbloqueoHD") as Texture2D;
	}

	private void Update () 
	{
		if (stateAction != null)
			stateAction();
	}

	void FadeIn()
	{
		if (initialising)
		{
			// The camera fade runs only on entering the state, with Background as the fade
			// texture. Show follows one second later.
			iTween.CameraFadeOrSwapCurrent(Background, 200);
			iTween.CameraFadeTo(iTween.Hash("name", "FadeOutBonus","amount", 0f, "time", 1f));
		}
		
		if (TimeScale > 1.0f)
		{
			ChangeState(Show, 1.0f);
		}
	}

	void Show()
	{
		if (initialising)
		{
			if (Idioma == 3)
			{
				foreach(GameObject go in ActiveGO)
				{
					go.active = true;
				}
			}
			ShowTexture = true;
		}

		// The window closes only on a touch that began in this frame, and only while it is
		// showing.
		if ((Input.touchCount > 0) && (Input.touches[0].phase == TouchPhase.Began) && ShowTexture)
		{
			if (Idioma == 3)
			{
				foreach(GameObject go in ActiveGO)
				{
					go.active = false;
				}
			}
			ShowTexture = false;
			ChangeState(emptystate, 2.0f);
		}
	}

	public void UnlockBonus(float time)
	{
		ChangeState(Unlock, time);
	}

	void Unlock()
	{
		GameObject LuzAlpha = GameObject.Find("LuzAlpha");
		GameObject clippox = GameObject.Find("Clippox");
		
		// This runs on every frame of the Unlock state, pointing the LuzAlpha object at the player
		// again each time.
		if (LuzAlpha && clippox)
		{
			LuzAlpha.SendMessage("ChangeTarget", clippox.transform);
		}

		// The per-user BonusImage key, followed by the bonus number, marks a bonus as already
		// unlocked. It is written below, so the window appears only once.
		if (!PlayerPrefs.HasKey(GameSaveSystem.GetCurrentUser()+"BonusImage" + BonusID.ToString()))
                {
			if (initialising)
			{
			GameSaveSystem.SaveLevelToDisk(Application.loadedLevel - 3);
			GameSaveSystem.SaveLevelToDisk(Application.loadedLevel - 2);
			GameSaveSystem.SaveLevelToDisk(Application.loadedLevel - 1);
			GameSaveSystem.SetLastLoadedLevel();
			}
			if (TimeScale > 1.0f)
			{
				Draw = true;
				PlayerPrefs.SetInt(GameSaveSystem.GetCurrentUser()+"BonusImage" + BonusID.ToString(), 1);
				GameSaveSystem.AddSavedKey(GameSaveSystem.GetCurrentUser()+"BonusImage" + BonusID.ToString());
				ChangeState(FadeIn, 0.5f);
			}
		}
                else 
                {
			ChangeState(emptystate, 2.0f);
                }
	}
	void emptystate()
	{
		if (initialising)
		{
			GameObject clippox = GameObject.Find("Clippox");
			if (clippox != null)
			{
				clippox.SendMessage("ShowG");
			}
		}
	}
	/// <summary>
	/// The window is drawn in one of three layouts by screen width: HD style above 1800 pixels,
	/// full-size texture above 480, and half size otherwise. For example, a 960-pixel screen with a
	/// 400×300 texture puts the texture at x = 280 and the text at x = 280 + 140 = 420, 240 wide.
	/// </summary>
	void OnGUI()
	{
		if (ShowTexture)
		{
			if (Idioma != 3)
			{
				if (Screen.width > 1800)
				{
					Debug.Log("Pinta la textura: " + Textura.name + " a un ancho de: " + Textura.width);
				
					GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), Background);
					
					if (Textura != null)
					{
						GUI.DrawTexture(new Rect(Screen.width * 0.5f - Textura.width * 0.5f, Screen.height * 0.5f - Textura.height * 0.5f, Textura.width, Textura.height), Textura);
						GUI.Label(new Rect(Screen.width * 0.5f - Textura.width * 0.5f + Textura.width * 0.35f, Screen.height * 0.5f - Textura.height * 0.5f + 40, Textura.width * 0.6f, Textura.height * 0.6f), Texto[Idioma], EstiloTextoHD);
					}
				}
				else if (Screen.width > 480)
				{
					GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), Background);
					
					if (Textura != null)
					{
						GUI.DrawTexture(new Rect(Screen.width * 0.5f - Textura.width * 0.5f, Screen.height * 0.5f - Textura.height * 0.5f, Textura.width, Textura.height), Textura);
						GUI.Label(new Rect(Screen.width * 0.5f - Textura.width * 0.5f + Textura.width * 0.35f, Screen.height * 0.5f - Textura.height * 0.5f + 40, Textura.width * 0.6f, Textura.height * 0.6f), Texto[Idioma], EstiloTexto);
					}
				}
				else 
				{
					GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), Background);
					
					if (Textura != null)
					{
						// At half size the texture is offset by a quarter of its width from the
						// centre. The text keeps the same 0.35 offset, halved.
						GUI.DrawTexture(new Rect(Screen.width * 0.5f - Textura.width * 0.25f, Screen.height * 0.5f - Textura.height * 0.25f, Textura.width * 0.5f, Textura.height * 0.5f), Textura);
						GUI.Label(new Rect(Screen.width * 0.5f - Textura.width * 0.25f + ((Textura.width * 0.35f)*0.5f), Screen.height * 0.5f - Textura.height * 0.25f + 5, Textura.width * 0.30f, Textura.height * 0.40f), Texto[Idioma], EstiloTexto3G);
					}
				}
			}
		}
	}
}
