/*
 * Options screen drawn with immediate-mode GUI. Start reads a language index and a sound flag from
 * PlayerPrefs under per-user keys. OnGUI shows labels in that language, plus an on/off texture and
 * two invisible buttons that cycle the language or toggle sound. Each change is stored and its key
 * registered with GameSaveSystem. OnEnable pushes the NGUI background back 10 units in z and hides
 * BonusDisabled, and OnDisable reverses both and saves. Language 3 shows the JLabels objects
 * instead of GUI text.
 */
using UnityEngine;

public class Opciones : MonoBehaviour
{
    public string[] Titulo;
    public string[] Sonido;
    public Texture2D[] OnOff;
    public string[] Idioma;
    public string[] Idiomas;
    public GUIStyle Estilo;
    public GUIStyle Estilo3G;
    public GUIStyle EstiloHD;
    
    
    /// <summary>
    /// Index into Titulo, Sonido, Idioma and Idiomas; 3 is the language shown through JLabels
    /// rather than GUI labels.
    /// </summary>
    private int Language;
    /// <summary>
    /// 1 goes with listener volume 0 and 0 with volume 1; it also indexes OnOff.
    /// </summary>
    private int SoundOn;
	
	public GameObject[] JLabels;
	
	public Transform FondoNGUI;
	
	public GameObject[] BonusDisabled;
	
	
    /// <summary>
    /// On the first enable this runs before Start, while Language is still 0, so Start repeats the
    /// JLabels check. The -10 z move is undone by OnDisable's +10, so enables and disables must
    /// pair.
    /// </summary>
    void OnEnable()
    {
		if (FondoNGUI != null)
		{
			FondoNGUI.position  = new Vector3(FondoNGUI.position.x,FondoNGUI.position.y,FondoNGUI.position.z-10f);
		}
		if (Language == 3)
		{
			foreach (GameObject Ob in JLabels)
			{
				Ob.active = true;
			}
		}
		// Hidden while the options are open and shown again by OnDisable.
		foreach (GameObject Bo in BonusDisabled)
		{
			Bo.active = false;
		}
    }
    
	void OnDisable()
	{
        // Writes the Language and SoundOn values set by CambiarIdioma and CambiarSonido to disk.
        PlayerPrefs.Save();
        foreach (GameObject Bo in BonusDisabled)
        {
            if (Bo != null)
            {
                Bo.active = true;
            }
        }
		if (FondoNGUI != null)
		{
            FondoNGUI.position = new Vector3(FondoNGUI.position.x, FondoNGUI.position.y, FondoNGUI.position.z+10f);
		}

		foreach (GameObject Ob in JLabels)
		{
            if (Ob != null)
            {
			    Ob.active = false;
            }
		}
	}
   
    // Use this for initialization
    void Start()
    {
        // Missing keys read as 0, so a new user starts with language 0 and SoundOn 0.
        Language = PlayerPrefs.GetInt(GameSaveSystem.GetCurrentUser()+"Language");
        SoundOn = PlayerPrefs.GetInt(GameSaveSystem.GetCurrentUser()+"SoundOn");
		
		if (Language == 3)
		{
			foreach (GameObject Ob in JLabels)
			{
				Ob.active = true;
			}
		}
        // Each texture is replaced by the same-named one under PreMenuHD, so the HD assets must
        // keep the names of the assigned textures.
        if (Screen.width > 1800)
        {
            OnOff[0] =(Texture2D) Resources.Load("PreMenuHD/"+ OnOff[0].name);
            OnOff[1] =(Texture2D) Resources.Load("PreMenuHD/"+ OnOff[1].name);
        }
    }

    // Update is called once per frame
    void Update()
    {
    }
    /// <summary>
    /// Four width tiers (over 1800, over 880, over 480, else) draw the same content: text labels
    /// unless Language is 3, the OnOff texture for SoundOn, and two empty-text buttons that serve
    /// as click zones over the sound and language rows.
    /// </summary>
    void OnGUI()
    {
        if (Screen.width > 1800)
        {
			if (Language == 3)
			{
				
			}
			else
			{
                GUI.Label(new Rect(Screen.width * 0.5f-500, Screen.height*0.5f-700, 1000, 400), Titulo[Language], EstiloHD);
                GUI.Label(new Rect(Screen.width * 0.5f-700, Screen.height*0.5f-300, 1000, 400), Sonido[Language], EstiloHD);
                GUI.Label(new Rect(Screen.width * 0.5f-700, Screen.height*0.5f+100, 1000, 400), Idioma[Language],EstiloHD);
                GUI.Label(new Rect(Screen.width * 0.5f-140, Screen.height*0.5f+100, 1000, 400), Idiomas[Language], EstiloHD);
			}
            // Centred vertically on Screen.height/2 - 120, e.g. a 100-high texture on a 1536-high
            // screen gets y = 768 - 120 - 50 = 598.
            GUI.DrawTexture(new Rect(Screen.width * 0.5f+160, Screen.height*0.5f-120-OnOff[SoundOn].height*0.5f, OnOff[SoundOn].width,OnOff[SoundOn].height), OnOff[SoundOn]);
            // Drawn after the labels with an empty string, so each acts as a wide click zone
            // starting at its row's label.
            if (GUI.Button(new Rect(Screen.width * 0.5f-700, Screen.height*0.5f-300, 2400, 400), string.Empty, EstiloHD))
            {
                CambiarSonido();
            }
            if (GUI.Button(new Rect(Screen.width * 0.5f-700, Screen.height*0.5f+100, 2400, 400), string.Empty, EstiloHD))
            {
                CambiarIdioma();
            }
        }
        else if (Screen.width > 880)
        {
			if (Language == 3)
			{
				
			}
			else
			{
                GUI.Label(new Rect(Screen.width * 0.5f-250, Screen.height*0.5f - 350, 500, 200), Titulo[Language], Estilo);
                GUI.Label(new Rect(Screen.width * 0.5f-350, Screen.height*0.5f - 150, 500, 200), Sonido[Language], Estilo);
                GUI.Label(new Rect(Screen.width * 0.5f-350, Screen.height*0.5f+50, 500, 200), Idioma[Language], Estilo);
                GUI.Label(new Rect(Screen.width * 0.5f-70, Screen.height*0.5f+50, 500, 200), Idiomas[Language], Estilo);
			}
            GUI.DrawTexture(new Rect(Screen.width * 0.5f+80, Screen.height*0.5f-60-OnOff[SoundOn].height*0.5f, OnOff[SoundOn].width,OnOff[SoundOn].height), OnOff[SoundOn]);
			if (Language == 3)
			{
				if (GUI.Button(new Rect(Screen.width * 0.5f-350, Screen.height*0.5f-150, 1200, 200), string.Empty, Estilo))
				{
                    CambiarSonido();
                }
				if (GUI.Button(new Rect(Screen.width * 0.5f-350, Screen.height*0.5f+50, 1200, 200), string.Empty, Estilo))
				{
                    CambiarIdioma();
                }
			}
			else
			{
                if (GUI.Button(new Rect(Screen.width * 0.5f-350, Screen.height*0.5f-150, 1200, 200), string.Empty, Estilo))
                {
                    CambiarSonido();
                }
                if (GUI.Button(new Rect(Screen.width * 0.5f-350, Screen.height * 0.5f + 50, 1200, 200), string.Empty, Estilo))
                {
                    CambiarIdioma();
                }
			}
        }
        else if (Screen.width > 480)
        {
			if (Language == 3)
			{
				
			}
			else
			{
                GUI.Label(new Rect(Screen.width * 0.5f-200, Screen.height*0.5f-280, 400, 160), Titulo[Language], Estilo);
                GUI.Label(new Rect(Screen.width * 0.5f-280, Screen.height*0.5f - 120, 400, 160), Sonido[Language], Estilo);
                GUI.Label(new Rect(Screen.width*0.5f-280, Screen.height*0.5f+40, 400, 160), Idioma[Language], Estilo);
                GUI.Label(new Rect(Screen.width*0.5f-56, Screen.height*0.5f+40, 400, 160), Idiomas[Language], Estilo);
			}
            // This tier offsets by 0.4 of the texture height rather than half.
            GUI.DrawTexture(new Rect(Screen.width*0.5f+64, Screen.height*0.5f-48-OnOff[SoundOn].height*0.4f, OnOff[SoundOn].width,OnOff[SoundOn].height), OnOff[SoundOn]);
			if (Language == 3)
			{
				if (GUI.Button(new Rect(Screen.width * 0.5f-280, Screen.height*0.5f-120, 960, 160), string.Empty, Estilo))
				{
                    CambiarSonido();
                }
				if (GUI.Button(new Rect(Screen.width * 0.5f-280, Screen.height*0.5f+40, 960, 160), string.Empty, Estilo))
				{
                    CambiarIdioma();
                }
			}
			else
			{
                if (GUI.Button(new Rect(Screen.width * 0.5f-280, Screen.height*0.5f-120, 960, 160), string.Empty, Estilo))
                {
                    CambiarSonido();
                }
                if (GUI.Button(new Rect(Screen.width * 0.5f-280, Screen.height*0.5f+40, 960, 160), string.Empty, Estilo))
                {
                    CambiarIdioma();
                }
			}
				
        }
        else			
        {
			
			if (Language != 3)
			{
                GUI.Label(new Rect(Screen.width * 0.5f-125, Screen.height*0.5f-175, 250, 100), Titulo[Language], Estilo3G);
                GUI.Label(new Rect(Screen.width * 0.5f-175, Screen.height*0.5f-75, 250, 100), Sonido[Language], Estilo3G);
                GUI.Label(new Rect(Screen.width*0.5f-175, Screen.height*0.5f+25, 250, 100), Idioma[Language], Estilo3G);
                GUI.Label(new Rect(Screen.width*0.5f-35, Screen.height*0.5f+25, 250, 100), Idiomas[Language], Estilo3G);
			}
            // The smallest tier draws the texture at half size, so 0.25 of its height is half of
            // the drawn height.
            GUI.DrawTexture(new Rect(Screen.width*0.5f+20, Screen.height*0.5f-25-OnOff[SoundOn].height*0.25f, OnOff[SoundOn].width*0.5f,OnOff[SoundOn].height*0.5f), OnOff[SoundOn]);
			if (Language == 3)
			{
				if (GUI.Button(new Rect(Screen.width * 0.5f-175, Screen.height*0.5f-75, 600, 100), string.Empty, Estilo3G))
				{
                    CambiarSonido();
                }
				if (GUI.Button(new Rect(Screen.width * 0.5f-175, Screen.height*0.5f+25, 600, 100), string.Empty, Estilo3G))
				{
                    CambiarIdioma();
                }
			}
			else
			{
                if (GUI.Button(new Rect(Screen.width*0.5f-175, Screen.height*0.5f-75, 600, 100), string.Empty, Estilo3G))
                {
                    CambiarSonido();
                }
                if (GUI.Button(new Rect(Screen.width*0.5f-175, Screen.height*0.5f+25, 600, 100), string.Empty, Estilo3G))
                {
                    CambiarIdioma();
                }
			}
        }
    }
    /// <summary>
    /// Cycles through Idiomas and wraps to 0, e.g. with four entries 0-&gt;1-&gt;2-&gt;3-&gt;0. It
    /// shows JLabels only for language 3, then stores the value under the per-user key and
    /// registers that key with GameSaveSystem.
    /// </summary>
    private void CambiarIdioma()
    {
        if (Language < Idiomas.Length - 1)
        {
            Language++;
        }
        else
        {
            Language = 0;
        }
		if (Language == 3)
		{
			foreach (GameObject Ob in JLabels)
			{
				Ob.active = true;
			}
		}
		else
		{
			foreach (GameObject Ob in JLabels)
			{
				Ob.active = false;
			}
		}
        PlayerPrefs.SetInt(GameSaveSystem.GetCurrentUser() + "Language", Language);
        GameSaveSystem.AddSavedKey(GameSaveSystem.GetCurrentUser() + "Language");
    }

    /// <summary>
    /// Flips SoundOn and sets the global listener volume to match: 1 becomes 0 with full volume,
    /// and any other value becomes 1 with volume 0.
    /// </summary>
    private void CambiarSonido()
    {
        if (SoundOn == 1)
        {
            SoundOn = 0;
            AudioListener.volume = 1;
        }
        else
        {
            SoundOn = 1;
            AudioListener.volume = 0;
        }
        PlayerPrefs.SetInt(GameSaveSystem.GetCurrentUser() + "SoundOn", SoundOn);
        GameSaveSystem.AddSavedKey(GameSaveSystem.GetCurrentUser() + "SoundOn");
    }
   
}
