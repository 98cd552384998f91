/*
 * Loading panel shown inside a level. It stays only when the loaded level index is above
 * SpawnPointSystem.currPart, which Loading sets, and otherwise destroys itself in Awake. While
 * shown, it pauses the game, draws a play button and the description, and waits for a touch. The
 * touch plays a sound and hides the GUI. After the FadeOut state, the panel resumes the game,
 * saves this object's state as ended and sends ShowG to the Clippox object.
 */
using UnityEngine;

public class LoadingInsideLevel : BaseAIRealTime {

	public GUIStyle estilotexto;
	public GUIStyle estilotexto3G;
	public GUIStyle estilotexto2;
	public GUIStyle estilotexto3;
	
	public GUIStyle estilotexto23G;
	public GUIStyle estilotexto33G;
	
	public GUIStyle estilotextoHD;
	public GUIStyle estilotexto2HD;
	public GUIStyle estilotexto3HD;
	
	public GUIStyle estiloboton;
	
	public string[] Descripcion;
	
	public Texture2D[] TexturasBonus;
	public int[] PuntosBonus;
	public string[] NombresBonus;
	public bool MostrarEstandartes = true;
	string[] EstandartesRecogidos;
	int Points;
	int index;
	int PuntosProximoBonus;
	
	public Texture2D BotonJugar;
	bool DrawGui=true;
	
	int Language;
	public UILabel JLabel;
	public string EstandarteEnJapones;
	
	public Material MaterialFondo;
	
	public UILabel CuentaEstandartes;
	public UILabel TextoEstandartes;
	
	void Awake () 
	{
		Language = PlayerPrefs.GetInt(GameSaveSystem.GetCurrentUser()+"Language");
		// Destroy is deferred to the end of the frame, so the language labels below are still set
		// up when the panel is not kept.
		if (Application.loadedLevel > SpawnPointSystem.currPart)
		{
			if (PlayerPrefs.HasKey(GameSaveSystem.GetCurrentUser()+"Points"))
			{
				Points = PlayerPrefs.GetInt(GameSaveSystem.GetCurrentUser()+"Points");
			}
			else
			{
				Points = 0;
			}
			
			
			PuntosProximoBonus = 0;
			// Same next-bonus search as in Loading: the first threshold above Points gives index
			// and the points still needed.
			for (int i=0;i<PuntosBonus.Length;i++)
			{
				if (PuntosBonus[i]>Points)
				{
					index = i;
					PuntosProximoBonus = PuntosBonus[i]-Points;
					if (PuntosProximoBonus<0)
					{
						 PuntosProximoBonus = PuntosBonus[i];	
					}
					break;
				}
			}
			ChangeState(WaitForUserInput,2f);
		}
		else
		{
			Destroy(gameObject);
		}
		
		if (Language==3) // 3 es JAPON
		{
				JLabel.text = Descripcion[3];
		} else {
		      GameObject.Find("Descripcion").active = false;
		      GameObject estandartes = GameObject.Find("Estandartes");
			if(estandartes != null){
				estandartes.active = false;
			}
		}
	}
	
	void Start () {
		
		if (Screen.width>1800)
		{
			// Reloads the button from BarrasHD under the assigned texture's name, so that texture
			// needs a same-named HD counterpart.
			BotonJugar = (Texture2D)Resources.Load("BarrasHD/"+BotonJugar.name);
		}
		
		
		if (Screen.width<=480)
		 {
			estilotexto23G.font = estilotexto3G.font;
			estilotexto23G.normal.textColor = Color.white;
			estilotexto33G.font = estilotexto3G.font;
			estilotexto33G.normal.textColor = Color.white;
		 }
		
		if (Screen.width>1800 && MaterialFondo.mainTexture.name.Length>8)
		{
			MaterialFondo.mainTexture = (Texture2D)Resources.Load("LoadingsHD/"+MaterialFondo.mainTexture.name[8]);
		}
		
		EstandartesRecogidos = new string[4];
		EstandartesRecogidos[0] = "STANDARDS";
		EstandartesRecogidos[1] = "ESTANDARTES RECOGIDOS";
		EstandartesRecogidos[2] = "BANNIÈRES";
		EstandartesRecogidos[3] = EstandarteEnJapones;
	// For language 3 the heading label is left as it is, while the count is shown for every
	// language.
	if(MostrarEstandartes) {
		if(Language!=3) // 3 es JAPON
		      {
		      	TextoEstandartes.text = EstandartesRecogidos[Language];
		      }
		      CuentaEstandartes.text = Points.ToString();
	}
	}
	
	// Update is called once per frame
	void Update () {
	
	  if (stateAction != null)
		{
		  stateAction();
		}
	
	}
	
	void WaitForUserInput()
	{
		// Pauses only on the state's first call. FadeOut resumes the game.
		if (initialising)
		{
		  PauseManager.PauseGame();
		}
		foreach (Touch touch in Input.touches)
		{
			if (touch.phase == TouchPhase.Began)
			{
				UPSound.PlayOneShot("Audio/Pirin",0.8f);
				ChangeState(FadeOut,1.5f);
			}
		}
	}
	
	void FadeOut()
	{
		if (initialising)
		{
			DrawGui = false;
		}
		
		
		if (TimeScale > 1)
		{
			PauseManager.ResumeGame();
			GameSaveSystem.SaveObjectState(this.gameObject.name,SaveObject.States.ended);
			GameObject clippox = GameObject.Find("Clippox");
			if(clippox != null) {
				clippox.SendMessage("ShowG");
			}
			Destroy(gameObject);
		}
		
	}
	
	/// <summary>
	/// Clippox gets ShowG also when the panel is destroyed in Awake or by other code. After FadeOut
	/// it receives the message twice.
	/// </summary>
	void OnDestroy()
	{
		GameObject clippox = GameObject.Find("Clippox");
		if(clippox != null) {
			clippox.SendMessage("ShowG");
		}
	}
	
	void OnGUI()
	{
		
		if (DrawGui)
		{	
			if (Screen.width>1800)
			{
				// The button sits 30 px from the bottom-right corner, e.g. a 200x80 texture on a
				// 1024x768 screen is drawn at (794, 658). The smallest tier halves it and uses a
				// 15 px margin.
				GUI.Box(new Rect(Screen.width-30-BotonJugar.width,Screen.height-30-BotonJugar.height,BotonJugar.width,BotonJugar.height),BotonJugar,estiloboton);
				
				if (Language!=3) // 3 es JAPON
				{
		  			GUI.Label(new Rect(50,Screen.height-Screen.height/100f*63,Screen.width-100,300),Descripcion[Language],estilotextoHD);
				}
				
			}
			else if (Screen.width>480)
			{
				GUI.Box(new Rect(Screen.width-30-BotonJugar.width,Screen.height-30-BotonJugar.height,BotonJugar.width,BotonJugar.height),BotonJugar,estiloboton);
				
				if (Language!=3) // 3 es JAPON
				{
		  			GUI.Label(new Rect(50,Screen.height-Screen.height/100f*63,Screen.width-100,200),Descripcion[Language],estilotexto);
				}
			}
			else
			{
				GUI.Box(new Rect(Screen.width-15-BotonJugar.width*0.5f,Screen.height-15-BotonJugar.height*0.5f,BotonJugar.width*0.5f,BotonJugar.height*0.5f),BotonJugar,estiloboton);
				
				if (Language!=3) // 3 es JAPON
				{
		  			GUI.Label(new Rect(25,Screen.height-Screen.height/100f*53,Screen.width-50,200),Descripcion[Language],estilotexto3G);
				}
			}
		}
	}
}
