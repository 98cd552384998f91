/*
 * Loading screen shown before a level. Start sets up the styles, the background, the localized
 * labels and the points count. The WaitForLoad state then loads NivelDestino once the base class's
 * TimeScale exceeds 1. Start also stores the current level index in SpawnPointSystem.currPart,
 * which LoadingInsideLevel compares against to decide whether to stay.
 */
using UnityEngine;

public class Loading : BaseAI {

	public GUIStyle estilotexto;
	public GUIStyle estilotexto3G;
	public GUIStyle estilotexto2;
	public GUIStyle estilotexto3;
	
	public GUIStyle estilotexto23G;
	public GUIStyle estilotexto33G;
	
	public GUIStyle estilotextoHD;
	public GUIStyle estilotexto2HD;
	public GUIStyle estilotexto3HD;
	
	public Texture2D FondoIpad;
	
	public string NivelDestino;
	public string[] Descripcion;
	
	public Texture2D[] TexturasBonus;
	public int[] PuntosBonus;
	public string[] NombresBonus;
	public bool MostrarEstandartes = true;
	string[] EstandartesRecogidos;
	int Points;
	int index;
	int PuntosProximoBonus;
	
	int Language;
	public UILabel JLabel;
	public string EstandarteEnJapones;
	
	public Material MaterialFondo;
	
	public UILabel CuentaEstandartes;
	public UILabel TextoEstandartes;
	
	// Use this for initialization
	void Start () {
	
	  if (Screen.width<=480)
		 {
			estilotexto23G.font = estilotexto3G.font;
			estilotexto23G.normal.textColor = Color.white;
			estilotexto33G.font = estilotexto3G.font;
			estilotexto33G.normal.textColor = Color.white;
		 }
		
		
		// Above 1800 pixels with a name longer than 8 characters, the HD background is looked up
		// by the single character at index 8, so a texture named abcdefgh5 loads LoadingsHD/5.
		// With a shorter name, any width above 960 falls through to FondoIpad.
		if (Screen.width>1800 && MaterialFondo.mainTexture.name.Length>8)
		{
			MaterialFondo.mainTexture = (Texture2D)Resources.Load("LoadingsHD/"+MaterialFondo.mainTexture.name[8]);
		}
		else if (Screen.width>960)
		{
			MaterialFondo.mainTexture = FondoIpad;
		}
		
		EstandartesRecogidos = new string[4];
		EstandartesRecogidos[0] = "STANDARDS";
		EstandartesRecogidos[1] = "ESTANDARTES RECOGIDOS";
		EstandartesRecogidos[2] = "BANNIÈRES";
		EstandartesRecogidos[3] = EstandarteEnJapones;
		
		Language = PlayerPrefs.GetInt(GameSaveSystem.GetCurrentUser()+"Language");
		
		GameObject destroyClippox = GameObject.Find("Clippox");
		if(destroyClippox != null) {
			Destroy(destroyClippox);
		}
		
		if (PlayerPrefs.HasKey(GameSaveSystem.GetCurrentUser()+"Points"))
		{
			Points = PlayerPrefs.GetInt(GameSaveSystem.GetCurrentUser()+"Points");
		}
		else
		{
			Points = 0;
		}
		
		PuntosProximoBonus = 0;
		// Finds the first threshold above the saved points. Example: PuntosBonus {100, 250} with
		// 120 points gives index 1 and 130 points to go. If no threshold is higher, both stay 0.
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
		
		ChangeState(WaitForLoad,2f);
		
		SpawnPointSystem.currPart = Application.loadedLevel;
		
		if (Language==3) // 3 es JAPON
		{
				JLabel.text = Descripcion[3];
		} else {
		      // GameObject.Find returns only active objects, so an active Descripcion object must
		      // exist here. TextoEstandartes takes the heading at index Language, which must be 0
		      // to 2 in this branch.
		      GameObject.Find("Descripcion").active = false;
		      GameObject estandartes = GameObject.Find("Estandartes");
			if(estandartes){
				estandartes.active = false;
			}
		      if(MostrarEstandartes) {
			TextoEstandartes.text = EstandartesRecogidos[Language];
		      }
		}
		if(MostrarEstandartes) {
		      CuentaEstandartes.text = Points.ToString();
		}
		
	}
	
	void WaitForLoad()
	{
		if (TimeScale>1f)
		{
			Application.LoadLevel(NivelDestino);
		}
	}
	
	// Update is called once per frame
	void Update () {
		if (stateAction != null)
		{
		  stateAction();
		}
	}
	
	void OnGUI()
	{
		if (Screen.width>1800)
		{
			if (Language!=3) // 3 es JAPON
			{
	  			// The label's top sits 37% of the screen height down, e.g. about 284 px on a 768
	  			// px screen.
	  			GUI.Label(new Rect(50,Screen.height-Screen.height/100f*63,Screen.width-100,300),Descripcion[Language],estilotextoHD);
			}
				
		}
		else if (Screen.width>480)
		{
			if (Language!=3) // 3 es JAPON
			{
	  			GUI.Label(new Rect(50,Screen.height-Screen.height/100f*63,Screen.width-100,200),Descripcion[Language],estilotexto);
			}
			
		}
		else
		{
			if (Language!=3) // 3 es JAPON
			{
					GUI.Label(new Rect(25,Screen.height-Screen.height/100f*53,Screen.width-50,200),Descripcion[Language],estilotexto3G);
			}
		}
	}
}
