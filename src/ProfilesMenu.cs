/*
 * Draws a three-slot profile screen with Unity's immediate-mode GUI. Each slot shows either a
 * saved player's name with a delete button, or an editable name field for a new player. Awake
 * swaps the textures for versions under PreMenuHD on screens wider than 1800 pixels, and Start
 * picks the language index. OnGUI then redraws everything on each GUI event, choosing sizes and
 * styles from the screen width. Each slot's continue button registers that slot through
 * GameSaveSystem and loads the Menu level, while its delete button opens a Yes/No confirmation
 * that can clear the slot, and the three ShowConfirm flags and HideAllGUI decide which of these
 * parts OnGUI draws.
 */
using UnityEngine;
using System.Collections;

public class ProfilesMenu : MonoBehaviour {

	/// <summary>
	/// Names typed for slots that have no saved user. The defaults differ from each other, so a
	/// slot can continue without any typing. The continue buttons compare these values even for
	/// slots whose stored name is shown instead of a text field.
	/// </summary>
	private string Name1="Player1";
	private string Name2="Player2";
	private string Name3="Player3";
	
	private bool FocusName1=false;
	private bool FocusName2=false;
	private bool FocusName3=false;
	
	/// <summary>
	/// One flag per slot, set by that slot's delete button and cleared by its Yes or No button.
	/// While any flag is set, OnGUI skips the slot panels and draws only that confirmation.
	/// </summary>
	private bool ShowConfirm1=false;
	private bool ShowConfirm2=false;
	private bool ShowConfirm3=false;
	
	/// <summary>
	/// Set when a slot's continue button loads the level (its name differs from the other two), so
	/// nothing in OnGUI is drawn from then on.
	/// </summary>
	private bool HideAllGUI=false;
	
	/// <summary>
	/// Styles are chosen per width tier. The HD styles are used above 1800 pixels and the 3G styles
	/// at 480 or less. The style2 variants draw the confirmation box, and the style3 variants draw
	/// the name text fields.
	/// </summary>
	public GUIStyle style;
	public GUIStyle style3G;
	public GUIStyle styleHD;
	public GUIStyle styleb;
	public GUIStyle style2;
	public GUIStyle style23G;
	public GUIStyle style2HD;
	public GUIStyle style3;
	public GUIStyle style33G;
	public GUIStyle style3HD;
	public Texture2D Caja;
	public Texture2D Boton;
	public Texture2D Delete;
	public Texture2D Yes;
	public Texture2D No;
	public string[] DeleteText;
	public GameObject TextoAOcultar;
	/// <summary>
	/// Per-slot offsets, indexed 0 to 2, given as fractions of the screen width and height. OnGUI
	/// subtracts them from the screen center, except for slot 2's delete button, which adds its x.
	/// Each array therefore needs at least three entries.
	/// </summary>
	public Vector2[] PosicionesPerfil;
	public Vector2[] PosicionesDelete;
	public Vector2[] PosicionesNombre;
	public UILabel JLabel;
	
	/// <summary>
	/// Language index set in Start and used to pick the DeleteText entry. 3 is the value Start
	/// gives a Japanese system language; with 3, the delete text goes to JLabel instead of being
	/// drawn in a GUI box.
	/// </summary>
	private int Idioma;
	
	private float VariacionPosicionIpad;
	
	
	/// <summary>
	/// On screens wider than 1800 pixels, replaces each texture with the asset of the same name
	/// under Resources/PreMenuHD, so OnGUI's full-size drawing uses those. The name is read from
	/// the texture assigned in the Inspector, so all five must be assigned before this runs.
	/// </summary>
	void Awake() {
	
		if(Screen.width>1800) {
			
			Caja=(Texture2D)Resources.Load("PreMenuHD/"+Caja.name);
			Boton=(Texture2D)Resources.Load("PreMenuHD/"+Boton.name);
			Delete=(Texture2D)Resources.Load("PreMenuHD/"+Delete.name);
			Yes=(Texture2D)Resources.Load("PreMenuHD/"+Yes.name);
			No=(Texture2D)Resources.Load("PreMenuHD/"+No.name);
		
		}
		
		
	}
	
	/// <summary>
	/// Chooses Idioma. With no current user, slot 0's stored language is used if its key exists;
	/// otherwise the system language decides. With a current user, that user's stored value is
	/// read. A stored value is used as it is, so DeleteText must have an entry at that index.
	/// </summary>
	void Start () {
		
		if(GameSaveSystem.GetCurrentUser()==string.Empty) {
			
			if(!PlayerPrefs.HasKey(GameSaveSystem.NameForUser(0)+"Language")) {
		
			// Spanish maps to 1, French to 2, Japanese to 3, and every other system language to 0.
			if(Application.systemLanguage.ToString()=="Spanish") {
				
				Idioma=1;
			}
			
			else if(Application.systemLanguage.ToString()=="French") {
				
				Idioma=2;
			}
			
			else if(Application.systemLanguage.ToString()=="Japanese") {
				
				Idioma=3;
			}
			
			else{
			
				Idioma=0;
			}
			}
			
			else {
				
				Idioma=PlayerPrefs.GetInt(GameSaveSystem.NameForUser(0)+"Language");
			}
		}
		
		else {
			
			Idioma=PlayerPrefs.GetInt(GameSaveSystem.GetCurrentUser()+"Language");
		}
	
	}
	
	/// <summary>
	/// Runs for every GUI event, so a button reports its click during the event in which it
	/// happens, and a flag changed here takes effect on the following events. The slot panels are
	/// drawn in the order 0, 1, 2. After that TextoAOcultar is toggled, and then any open
	/// confirmation is drawn.
	/// </summary>
	void OnGUI () {
		
		if(!HideAllGUI) {
			
			// The slot panels, including their continue and delete buttons, are drawn only while
			// no confirmation is open. Their buttons therefore cannot be clicked while a dialog is
			// showing.
			if(!ShowConfirm1 && !ShowConfirm2 && !ShowConfirm3 && !HideAllGUI) {
				
				if(Screen.width>880) {
					
			// The box is centered on the screen center, shifted left and up by the slot's
			// fractions. On a 1024x768 screen with PosicionesPerfil[0] of (0.3, 0.1), the center
			// is 512 - 307.2 = 204.8 across and 384 - 76.8 = 307.2 down. Half the texture size is
			// then subtracted to get the corner.
			GUI.DrawTexture(new Rect(Screen.width*0.5f-(Screen.width*PosicionesPerfil[0].x)-Caja.width*0.5f,Screen.height*0.5f-Screen.height*PosicionesPerfil[0].y-Caja.height*0.5f,Caja.width,Caja.height),Caja);
				}
				
				else if(Screen.width>480) {
					
			// Mid-size screens draw the box at 80% size, anchored at 40% of the height. Only 20%
			// of the texture size is subtracted, so the box is not centered on the computed point
			// the way it is in the wide tier.
			GUI.DrawTexture(new Rect(Screen.width*0.5f-(Screen.width*PosicionesPerfil[0].x)-Caja.width*0.2f,Screen.height*0.4f-(Screen.height*PosicionesPerfil[0].y)-Caja.height*0.2f,Caja.width*0.8f,Caja.height*0.8f),Caja);
				}
				
				else {
					
			GUI.DrawTexture(new Rect(Screen.width*0.5f-(Screen.width*PosicionesPerfil[0].x)-Caja.width*0.25f,Screen.height*0.5f-(Screen.height*PosicionesPerfil[0].y)-Caja.height*0.25f,Caja.width*0.5f,Caja.height*0.5f),Caja);
				}
				
				
				
				// The continue button has four width tiers. The widest draws the HD texture at
				// full size, 80 pixels below the box center. The next draws full size 40 pixels
				// below, the mid tier draws 80% size with a 40-pixel drop, and the smallest draws
				// half size with a 20-pixel drop.
				if(Screen.width>1800) {
				
			if(GUI.Button(new Rect (Screen.width*0.5f-(Screen.width*PosicionesPerfil[0].x)-(Boton.width*0.5f),Screen.height*0.5f-(Screen.height*PosicionesPerfil[0].y)-Boton.height*0.5f+80f,Boton.width,Boton.height),Boton,styleHD)) {
				
				
				// A click does nothing unless this slot's text differs from the text of both other
				// slots. For example, if Name1 is edited to "Player2" while Name2 still holds its
				// default "Player2", the click is ignored. An existing slot is set again with its
				// stored name, and an empty slot is created with the typed name.
				if(!Name1.Equals(Name2)  && !Name1.Equals(Name3)) {
				
				if(GameSaveSystem.UserExist(0)) {
					GameSaveSystem.SetUser(0,GameSaveSystem.NameForUser(0));
				}
				
				else {
				GameSaveSystem.SetUser(0,Name1);
				}
				// Set before the level load so that this component draws nothing more if OnGUI
				// runs again before the scene changes.
				HideAllGUI=true;
				Application.LoadLevel("Menu");
				
				}
				
			}
				}
				
				else if(Screen.width>880) {
				
			if(GUI.Button(new Rect (Screen.width*0.5f-(Screen.width*PosicionesPerfil[0].x)-(Boton.width*0.5f),Screen.height*0.5f-(Screen.height*PosicionesPerfil[0].y)-Boton.height*0.5f+40f,Boton.width,Boton.height),Boton,style)) {
				
				
				if(!Name1.Equals(Name2)  && !Name1.Equals(Name3)) {
				
				if(GameSaveSystem.UserExist(0)) {
					GameSaveSystem.SetUser(0,GameSaveSystem.NameForUser(0));
				}
				
				else {
				GameSaveSystem.SetUser(0,Name1);
				}
				HideAllGUI=true;
				Application.LoadLevel("Menu");
				
				}
				
			}
				}
				
				else if(Screen.width>480) {
				
			if(GUI.Button(new Rect (Screen.width*0.5f-(Screen.width*PosicionesPerfil[0].x)-(Boton.width*0.15f),Screen.height*0.5f-(Screen.height*PosicionesPerfil[0].y)-(Boton.height*0.35f)+40f,Boton.width*0.8f,Boton.height*0.8f),Boton,style)) {
				
				
				if(!Name1.Equals(Name2)  && !Name1.Equals(Name3)) {
				
				if(GameSaveSystem.UserExist(0)) {
					GameSaveSystem.SetUser(0,GameSaveSystem.NameForUser(0));
				}
				
				else {
				GameSaveSystem.SetUser(0,Name1);
				}
				HideAllGUI=true;
				Application.LoadLevel("Menu");
				
				}
				
			}
				}
				
				else {
				
				if(GUI.Button(new Rect (Screen.width*0.5f-(Screen.width*PosicionesPerfil[0].x)-(Boton.width*0.25f),Screen.height*0.5f-(Screen.height*PosicionesPerfil[0].y)-(Boton.height*0.25f)+20f,Boton.width*0.5f,Boton.height*0.5f),Boton,style3G)) {
				
				
				if(!Name1.Equals(Name2)  && !Name1.Equals(Name3)) {
				
				if(GameSaveSystem.UserExist(0)) {
					GameSaveSystem.SetUser(0,GameSaveSystem.NameForUser(0));
				}
				
				else {
				GameSaveSystem.SetUser(0,Name1);
				}
				HideAllGUI=true;
				Application.LoadLevel("Menu");
				
				}
				
			}
				}
				
				
				
				
				
				
				// A slot with a saved user shows its stored name and a delete button. Otherwise it
				// shows a text field that edits Name1.
				if(GameSaveSystem.UserExist(0)) {
					
					
					if(Screen.width>1800) {
					
					GUI.Label(new Rect(Screen.width*0.5f-(Screen.width*PosicionesNombre[0].x)-150.0f,Screen.height*0.5f-(Screen.height*PosicionesNombre[0].y)-40.0f-VariacionPosicionIpad,300.0f,80.0f),GameSaveSystem.NameForUser(0),styleHD);
					}
					
					else if(Screen.width>880) {
					
					GUI.Label(new Rect(Screen.width*0.5f-(Screen.width*PosicionesNombre[0].x)-75.0f,Screen.height*0.5f-(Screen.height*PosicionesNombre[0].y)-20.0f-VariacionPosicionIpad,150.0f,40.0f),GameSaveSystem.NameForUser(0),style);
					}
					
					else if(Screen.width>480) {
						
					GUI.Label(new Rect(Screen.width*0.5f-(Screen.width*PosicionesNombre[0].x)-25.0f,Screen.height*0.5f-(Screen.height*PosicionesNombre[0].y)-20.0f-VariacionPosicionIpad,150.0f,40.0f),GameSaveSystem.NameForUser(0),style);
					}
					
					else {
						
					// The smallest tier halves the y fraction, so the name sits closer to the
					// vertical center than in the other tiers.
					GUI.Label(new Rect(Screen.width*0.5f-(Screen.width*PosicionesNombre[0].x)-37f,Screen.height*0.5f-(Screen.height*(PosicionesNombre[0].y*0.5f))-30.0f-VariacionPosicionIpad,75.0f,40.0f),GameSaveSystem.NameForUser(0),style3G);
					}
					
					int LevelUser=GameSaveSystem.GetLastLoadedLevel(GameSaveSystem.NameForUser(0));
					
					
					if(Screen.width>1800) {
					
					// Delete only opens the confirmation; the data is cleared later by the
					// confirmation's Yes button. For Idioma 3 the message is written to JLabel
					// here, because the confirmation skips its GUI.Box in that case.
					if(GUI.Button(new Rect(Screen.width*0.5f-(Screen.width*PosicionesDelete[0].x)-(Delete.width*0.5f),Screen.height*0.5f-(Delete.height*0.5f)-(Screen.height*PosicionesDelete[0].y),Delete.width,Delete.height),Delete,styleHD)) {
						
						ShowConfirm1=true;
						
						if(Idioma==3) JLabel.text=DeleteText[Idioma];
						
					}
					}
					
					else if(Screen.width>880) {
					
					if(GUI.Button(new Rect(Screen.width*0.5f-(Screen.width*PosicionesDelete[0].x)-(Delete.width*0.5f),Screen.height*0.5f-(Delete.height*0.5f)-(Screen.height*PosicionesDelete[0].y),Delete.width,Delete.height),Delete,style)) {
						
						ShowConfirm1=true;
						
						if(Idioma==3) JLabel.text=DeleteText[Idioma];
						
					}
					}
					
					else if(Screen.width>480) {
						
						if(GUI.Button(new Rect(Screen.width*0.5f-(Screen.width*PosicionesDelete[0].x)-(Delete.width*0.25f),Screen.height*0.5f-(Delete.height*1.5f)-(Screen.height*PosicionesDelete[0].y),Delete.width*0.8f,Delete.height*0.8f),Delete,style)) {
						
						ShowConfirm1=true;
						
						if(Idioma==3) JLabel.text=DeleteText[Idioma];
						
						}
					}
					
					else {
						
						if(GUI.Button(new Rect(Screen.width*0.5f-(Screen.width*PosicionesDelete[0].x)-(Delete.width*0.25f),Screen.height*0.5f-(Delete.height*0.25f)-(Screen.height*PosicionesDelete[0].y),Delete.width*0.5f,Delete.height*0.5f),Delete,style3G)) {
						
						ShowConfirm1=true;
						
						if(Idioma==3) JLabel.text=DeleteText[Idioma];
						}
						
					}
					
				}
				
				else {
					
					// Gives the text field drawn below the control name "Name1", which is the name
					// Unity's GUI focus functions use to refer to it.
					GUI.SetNextControlName("Name1");
					if(Screen.width>1800) {
					Name1=GUI.TextField(new Rect(Screen.width*0.5f-(Screen.width*PosicionesNombre[0].x)-(209.4f),(Screen.height*0.5f)-(Screen.height*PosicionesNombre[0].y)-30.0f-VariacionPosicionIpad,418.0f,120.0f),Name1,style3HD);
					}
					
					else if(Screen.width>880) {
					Name1=GUI.TextField(new Rect(Screen.width*0.5f-(Screen.width*PosicionesNombre[0].x)-(104.7f),(Screen.height*0.5f)-(Screen.height*PosicionesNombre[0].y)-30.0f-VariacionPosicionIpad,209.0f,60.0f),Name1,style3);
					}
					
					else if(Screen.width>480) {
					Name1=GUI.TextField(new Rect(Screen.width*0.5f-(Screen.width*PosicionesNombre[0].x)-30.0f,(Screen.height*0.5f)-(Screen.height*PosicionesNombre[0].y)-30.0f-VariacionPosicionIpad,167.0f,48.0f),Name1,style3);
					}
					
					else {
					Name1=GUI.TextField(new Rect(Screen.width*0.5f-(Screen.width*PosicionesNombre[0].x)-(52.35f),(Screen.height*0.5f)-(Screen.height*PosicionesNombre[0].y)-25f-VariacionPosicionIpad,104.5f,30.0f),Name1,style33G);
					}
					// This cut keeps the first 10 characters.
					// For example, "ABCDEFGHIJKL" (12 characters) becomes Remove(10, 2), which
					// gives "ABCDEFGHIJ".
					if (Name1.Length>10) {
						int lenght=Name1.Length-10;
						Name1=Name1.Remove(10,lenght);
					}
					
					// Spaces are stripped after the cut, so the kept name can end up shorter than
					// 10 characters. For example, "AB CDEFGHIJK" is cut to "AB CDEFGHI" and then
					// becomes "ABCDEFGHI", which is 9 characters.
					ArrayList indexList=new ArrayList();
					for(int x=0;x<Name1.Length;x++) {
						
						if(Name1[x]==' ') {
							
							indexList.Add(x);
							
						}
					}
					// Removes from the last stored index back to the first, so each earlier index
					// still points at its space. For "a b c", indices 1 and 3 are stored: removing
					// 3 gives "a bc", then removing 1 gives "abc". Going forward would instead
					// remove at 3 from "ab c" and hit the "c".
					for(int x=indexList.Count-1;x>=0;x--) {
						Name1=Name1.Remove((int)indexList[x],1);
					}
					
				}
				
				// Slot 1's box has only three tiers, like the other slots' boxes. The full-size
				// texture covers every width above 880, and that texture is the HD one when Awake
				// has swapped it.
				if(Screen.width>880) {
				GUI.DrawTexture(new Rect(Screen.width*0.5f-Caja.width*0.5f-(Screen.width*PosicionesPerfil[1].x),Screen.height*0.5f-(Screen.height*PosicionesPerfil[1].y)-Caja.height*0.5f,Caja.width,Caja.height),Caja);
				
				
				}
				
				else if(Screen.width>480) {
				// This box takes its x and y from PosicionesPerfil[1].
				GUI.DrawTexture(new Rect(Screen.width*0.5f-Caja.width*0.3f-(Screen.width*PosicionesPerfil[1].x),Screen.height*0.4f-(Screen.height*PosicionesPerfil[1].y)-Caja.height*0.2f,Caja.width*0.8f,Caja.height*0.8f),Caja);
				}
				
				else {
				GUI.DrawTexture(new Rect(Screen.width*0.5f-Caja.width*0.25f-(Screen.width*PosicionesPerfil[1].x),Screen.height*0.5f-(Screen.height*PosicionesPerfil[1].y)-Caja.height*0.25f,Caja.width*0.5f,Caja.height*0.5f),Caja);
				}
				
				
				
				
				
				
				
				
				if(Screen.width>1800) {
				
			if(GUI.Button(new Rect (Screen.width*0.5f-(Boton.width*0.5f)-(Screen.width*PosicionesPerfil[1].x),Screen.height*0.5f-(Screen.height*PosicionesPerfil[1].y)-Boton.height*0.5f+80f,Boton.width,Boton.height),Boton,styleHD)) {
				
				
				// Same rule as slot 0. The click continues only if Name2 differs from both Name1
				// and Name3, using the stored name when slot 1 already exists.
				if(!Name2.Equals(Name1)  && !Name2.Equals(Name3)) {
					
				if(GameSaveSystem.UserExist(1)) {
					GameSaveSystem.SetUser(1,GameSaveSystem.NameForUser(1));
				}
				
				else {
				GameSaveSystem.SetUser(1,Name2);
				}
				
				
				HideAllGUI=true;
				Application.LoadLevel("Menu");
				
				}
				
			}
				}
				
				else if(Screen.width>880) {
				
			if(GUI.Button(new Rect (Screen.width*0.5f-(Boton.width*0.5f)-(Screen.width*PosicionesPerfil[1].x),Screen.height*0.5f-(Screen.height*PosicionesPerfil[1].y)-Boton.height*0.5f+40f,Boton.width,Boton.height),Boton,style)) {
				
				
				if(!Name2.Equals(Name1)  && !Name2.Equals(Name3)) {
					
				if(GameSaveSystem.UserExist(1)) {
					GameSaveSystem.SetUser(1,GameSaveSystem.NameForUser(1));
				}
				
				else {
				GameSaveSystem.SetUser(1,Name2);
				}
				
				
				HideAllGUI=true;
				Application.LoadLevel("Menu");
				
				}
				
			}
				}
				
				else if(Screen.width>480) {
				
				// Only the mid-tier x offset differs between the slots: 0.15, 0.27 and 0.53 of the
				// button width for slots 0, 1 and 2. The rest of the formula is the same for all
				// three.
				if(GUI.Button(new Rect (Screen.width*0.5f-(Screen.width*PosicionesPerfil[1].x)-(Boton.width*0.27f),Screen.height*0.5f-(Screen.height*PosicionesPerfil[1].y)-(Boton.height*0.35f)+40f,Boton.width*0.8f,Boton.height*0.8f),Boton,style)) {
				
				
				if(!Name2.Equals(Name1)  && !Name2.Equals(Name3)) {
					
				if(GameSaveSystem.UserExist(1)) {
					GameSaveSystem.SetUser(1,GameSaveSystem.NameForUser(1));
				}
				
				else {
				GameSaveSystem.SetUser(1,Name2);
				}
				
				
				HideAllGUI=true;
				Application.LoadLevel("Menu");
				
				}
				
			}
				}
				
				else {
				
			if(GUI.Button(new Rect (Screen.width*0.5f-(Boton.width*0.25f)-(Screen.width*PosicionesPerfil[1].x),Screen.height*0.5f-(Screen.height*PosicionesPerfil[1].y)-(Boton.height*0.25f)+20f,Boton.width*0.5f,Boton.height*0.5f),Boton,style3G)) {
				
				
				if(!Name2.Equals(Name1)  && !Name2.Equals(Name3)) {
					
				if(GameSaveSystem.UserExist(1)) {
					GameSaveSystem.SetUser(1,GameSaveSystem.NameForUser(1));
				}
				
				else {
				GameSaveSystem.SetUser(1,Name2);
				}
				
				
				HideAllGUI=true;
				Application.LoadLevel("Menu");
				
				}
				
			}
				}
				
				
				
				if(GameSaveSystem.UserExist(1)) {
					
					if(Screen.width>1800) {
					
					GUI.Label(new Rect(Screen.width*0.5f-(Screen.width*PosicionesNombre[1].x)-150.0f,Screen.height*0.5f-(Screen.height*PosicionesNombre[1].y)-40.0f-VariacionPosicionIpad,300.0f,80.0f),GameSaveSystem.NameForUser(1),styleHD);
					}
					
					else if(Screen.width>880) {
					
					GUI.Label(new Rect(Screen.width*0.5f-(Screen.width*PosicionesNombre[1].x)-75.0f,Screen.height*0.5f-(Screen.height*PosicionesNombre[1].y)-20.0f-VariacionPosicionIpad,150.0f,40.0f),GameSaveSystem.NameForUser(1),style);
					}
					
					else if(Screen.width>480) {
					
					GUI.Label(new Rect(Screen.width*0.5f-(Screen.width*PosicionesNombre[1].x)-45.0f,Screen.height*0.5f-(Screen.height*PosicionesNombre[1].y)-20.0f-VariacionPosicionIpad,150.0f,40.0f),GameSaveSystem.NameForUser(1),style);
					}
					
					else {
						
					GUI.Label(new Rect(Screen.width*0.5f-(Screen.width*PosicionesNombre[1].x)-37f,Screen.height*0.5f-(Screen.height*(PosicionesNombre[1].y*0.5f))-30.0f-VariacionPosicionIpad,75.0f,40.0f),GameSaveSystem.NameForUser(1),style3G);
					}
					
					
					
					// Slot 1's delete button has three tiers, so widths above 1800 draw the
					// full-size texture with the plain style rather than styleHD.
					if(Screen.width>880) {
					
					if(GUI.Button(new Rect(Screen.width*0.5f-(Screen.width*PosicionesDelete[1].x)-(Delete.width*0.5f),Screen.height*0.5f-(Delete.height*0.5f)-(Screen.height*PosicionesDelete[1].y),Delete.width,Delete.height),Delete,style)) {
						
						ShowConfirm2=true;
						
						if(Idioma==3) JLabel.text=DeleteText[Idioma];
						
					}
					}
					
					else if(Screen.width>480) {
					
					// At this tier the button is raised by one and a half texture heights, as it
					// is for slot 0, unlike the half height used at wider tiers.
					if(GUI.Button(new Rect(Screen.width*0.5f-(Screen.width*PosicionesDelete[1].x)-(Delete.width*0.5f),Screen.height*0.5f-(Delete.height*1.5f)-(Screen.height*PosicionesDelete[1].y),Delete.width*0.8f,Delete.height*0.8f),Delete,style)) {
						
						ShowConfirm2=true;
						
						if(Idioma==3) JLabel.text=DeleteText[Idioma];
						
					}
					
					}
					
					else {
						
					if(GUI.Button(new Rect(Screen.width*0.5f-(Screen.width*PosicionesDelete[1].x)-(Delete.width*0.25f),Screen.height*0.5f-(Delete.height*0.25f)-(Screen.height*PosicionesDelete[1].y),Delete.width*0.5f,Delete.height*0.5f),Delete,style3G)) {
						
						ShowConfirm2=true;
						
						if(Idioma==3) JLabel.text=DeleteText[Idioma];
						}
					
					}
					
				
				
				}
				
				else {
					
					GUI.SetNextControlName("Name2");
					if(Screen.width>1800) {
					Name2=GUI.TextField(new Rect(Screen.width*0.5f-(Screen.width*PosicionesNombre[1].x)-(209.4f),Screen.height*0.5f-(Screen.height*PosicionesNombre[1].y)-30.0f-VariacionPosicionIpad,418.0f,120.0f),Name2,style3HD);
					}
					
					else if(Screen.width>880) {
					Name2=GUI.TextField(new Rect(Screen.width*0.5f-(Screen.width*PosicionesNombre[1].x)-(104.7f),Screen.height*0.5f-(Screen.height*PosicionesNombre[1].y)-30.0f-VariacionPosicionIpad,209.0f,60.0f),Name2,style3);
					}
					
					else if(Screen.width>480) {
					Name2=GUI.TextField(new Rect(Screen.width*0.5f-(Screen.width*PosicionesNombre[1].x)-(55f),Screen.height*0.5f-(Screen.height*PosicionesNombre[1].y)-30.0f-VariacionPosicionIpad,167.0f,48.0f),Name2,style3);
					}
					
					else {
					Name2=GUI.TextField(new Rect(Screen.width*0.5f-(Screen.width*PosicionesNombre[1].x)-(52.35f),Screen.height*0.5f-(Screen.height*PosicionesNombre[1].y)-25f-VariacionPosicionIpad,104.5f,30.0f),Name2,style33G);
					}
					// Same cut to 10 characters and the same space removal as for Name1, applied
					// to Name2.
					if (Name2.Length>10) {
						int lenght=Name2.Length-10;
						Name2=Name2.Remove(10,lenght);
					}
					
					ArrayList indexList=new ArrayList();
					for(int x=0;x<Name2.Length;x++) {
						
						if(Name2[x]==' ') {
							
							indexList.Add(x);
							
						}
					}
					for(int x=indexList.Count-1;x>=0;x--) {
						Name2=Name2.Remove((int)indexList[x],1);
					}
					
				}
				
				
				if(Screen.width>880) {
				GUI.DrawTexture(new Rect(Screen.width*0.5f-Caja.width*0.5f-(Screen.width*PosicionesPerfil[2].x),Screen.height*0.5f-(Screen.height*PosicionesPerfil[2].y)-Caja.height*0.5f,Caja.width,Caja.height),Caja);
				
				
				}
				
				else if(Screen.width>480) {
				GUI.DrawTexture(new Rect(Screen.width*0.5f-Caja.width*0.5f-(Screen.width*PosicionesPerfil[2].x),Screen.height*0.4f-(Screen.height*PosicionesPerfil[2].y)-Caja.height*0.2f,Caja.width*0.8f,Caja.height*0.8f),Caja);
				}
				
				else {
				GUI.DrawTexture(new Rect(Screen.width*0.5f-Caja.width*0.25f-(Screen.width*PosicionesPerfil[2].x),Screen.height*0.5f-(Screen.height*PosicionesPerfil[2].y)-Caja.height*0.25f,Caja.width*0.5f,Caja.height*0.5f),Caja);
				}
				
				
				
				
				
				
				
				
				if(Screen.width>1800) {
				
			if(GUI.Button(new Rect (Screen.width*0.5f-(Screen.width*PosicionesPerfil[2].x)-(Boton.width*0.5f),Screen.height*0.5f-(Screen.height*PosicionesPerfil[2].y)-Boton.height*0.5f+80f,Boton.width,Boton.height),Boton,styleHD)) {
				
				
				// Slot 2 continues only when Name3 differs from both other names, following the
				// same steps as slots 0 and 1.
				if(!Name3.Equals(Name2)  && !Name3.Equals(Name1)) {
					
				if(GameSaveSystem.UserExist(2)) {
					GameSaveSystem.SetUser(2,GameSaveSystem.NameForUser(2));
				}
				
				else {
				GameSaveSystem.SetUser(2,Name3);
				}
				
				
				HideAllGUI=true;
				Application.LoadLevel("Menu");
				
				}
				
			}
				}
				
				else if(Screen.width>880) {
				
			if(GUI.Button(new Rect (Screen.width*0.5f-(Screen.width*PosicionesPerfil[2].x)-(Boton.width*0.5f),Screen.height*0.5f-(Screen.height*PosicionesPerfil[2].y)-Boton.height*0.5f+40f,Boton.width,Boton.height),Boton,style)) {
				
				
				if(!Name3.Equals(Name2)  && !Name3.Equals(Name1)) {
					
				if(GameSaveSystem.UserExist(2)) {
					GameSaveSystem.SetUser(2,GameSaveSystem.NameForUser(2));
				}
				
				else {
				GameSaveSystem.SetUser(2,Name3);
				}
				
				
				HideAllGUI=true;
				Application.LoadLevel("Menu");
				
				}
				
			}
				}
				
				else if(Screen.width>480) {
				
			if(GUI.Button(new Rect (Screen.width*0.5f-(Screen.width*PosicionesPerfil[2].x)-(Boton.width*0.53f),Screen.height*0.5f-(Screen.height*PosicionesPerfil[2].y)-(Boton.height*0.35f)+40f,Boton.width*0.8f,Boton.height*0.8f),Boton,style)) {
				
				
				if(!Name3.Equals(Name2)  && !Name3.Equals(Name1)) {
					
				if(GameSaveSystem.UserExist(2)) {
					GameSaveSystem.SetUser(2,GameSaveSystem.NameForUser(2));
				}
				
				else {
				GameSaveSystem.SetUser(2,Name3);
				}
				
				
				HideAllGUI=true;
				Application.LoadLevel("Menu");
				
				}
				
			}
				}
				
				else {
				
			if(GUI.Button(new Rect (Screen.width*0.5f-(Screen.width*PosicionesPerfil[2].x)-(Boton.width*0.25f),Screen.height*0.5f-(Screen.height*PosicionesPerfil[2].y)-(Boton.height*0.25f)+20f,Boton.width*0.5f,Boton.height*0.5f),Boton,style3G)) {
				
				
				if(!Name3.Equals(Name2)  && !Name3.Equals(Name1)) {
					
				if(GameSaveSystem.UserExist(2)) {
					GameSaveSystem.SetUser(2,GameSaveSystem.NameForUser(2));
				}
				
				else {
				GameSaveSystem.SetUser(2,Name3);
				}
				
				
				HideAllGUI=true;
				Application.LoadLevel("Menu");
				
				}
				
			}
				}
				
				
				
				if(GameSaveSystem.UserExist(2)) {
					
					if(Screen.width>1800) {
					
					GUI.Label(new Rect(Screen.width*0.5f-(Screen.width*PosicionesNombre[2].x)-150.0f,Screen.height*0.5f-(Screen.height*PosicionesNombre[2].y)-40.0f-VariacionPosicionIpad,300.0f,80.0f),GameSaveSystem.NameForUser(2),styleHD);
					}
					
					else if(Screen.width>880) {
					
					GUI.Label(new Rect(Screen.width*0.5f-(Screen.width*PosicionesNombre[2].x)-75.0f,Screen.height*0.5f-(Screen.height*PosicionesNombre[2].y)-20.0f-VariacionPosicionIpad,150.0f,40.0f),GameSaveSystem.NameForUser(2),style);
					}
					
					else if(Screen.width>480) {
					
					GUI.Label(new Rect(Screen.width*0.5f-(Screen.width*PosicionesNombre[2].x)-100.0f,Screen.height*0.5f-(Screen.height*PosicionesNombre[2].y)-20.0f-VariacionPosicionIpad,150.0f,40.0f),GameSaveSystem.NameForUser(2),style);
					}
					
					else {
						
					GUI.Label(new Rect(Screen.width*0.5f-(Screen.width*PosicionesNombre[2].x)-37f,Screen.height*0.5f-(Screen.height*(PosicionesNombre[2].y*0.5f))-30.0f-VariacionPosicionIpad,75.0f,20.0f),GameSaveSystem.NameForUser(2),style3G);
					}
					
					if(Screen.width>1800) {
					
					// Slot 2 adds its x fraction to the center instead of subtracting it. A
					// positive PosicionesDelete[2].x therefore places this button right of center,
					// while for slots 0 and 1 a positive value places it left of center.
					if(GUI.Button(new Rect(Screen.width*0.5f+(Screen.width*PosicionesDelete[2].x)-(Delete.width*0.5f),Screen.height*0.5f-(Delete.height*0.5f)-(Screen.height*PosicionesDelete[2].y),Delete.width,Delete.height),Delete,styleHD)) {
						
						ShowConfirm3=true;
						
						if(Idioma==3) JLabel.text=DeleteText[Idioma];
						
					}
					}
					
					else if(Screen.width>880) {
					
					if(GUI.Button(new Rect(Screen.width*0.5f+(Screen.width*PosicionesDelete[2].x)-(Delete.width*0.5f),Screen.height*0.5f-(Delete.height*0.5f)-(Screen.height*PosicionesDelete[2].y),Delete.width,Delete.height),Delete,style)) {
						
						ShowConfirm3=true;
						
						if(Idioma==3) JLabel.text=DeleteText[Idioma];
						
					}
					}
					
					else if(Screen.width>480) {
						
					// This tier also shifts the button left by twice the texture width, while the
					// other slots' mid tiers shift by a quarter or a half.
					if(GUI.Button(new Rect(Screen.width*0.5f+(Screen.width*PosicionesDelete[2].x)-(Delete.width*2f),Screen.height*0.5f-(Delete.height*1.5f)-(Screen.height*PosicionesDelete[2].y),Delete.width*0.8f,Delete.height*0.8f),Delete,style)) {
						
						ShowConfirm3=true;
						
						if(Idioma==3) JLabel.text=DeleteText[Idioma];
						
					}
					
					}
					
					else {
						
						if(GUI.Button(new Rect(Screen.width*0.5f+(Screen.width*PosicionesDelete[2].x)-(Delete.width*0.25f),Screen.height*0.5f-(Delete.height*0.25f)-(Screen.height*PosicionesDelete[2].y),Delete.width*0.5f,Delete.height*0.5f),Delete,style3G)) {
						
						ShowConfirm3=true;
						
						if(Idioma==3) JLabel.text=DeleteText[Idioma];
						}
						
					}
					
				
				}
				
				else {
					
					GUI.SetNextControlName("Name3");
					if(Screen.width>1800) {
					Name3=GUI.TextField(new Rect(Screen.width*0.5f-(Screen.width*PosicionesNombre[2].x)-(209.4f),Screen.height*0.5f-(Screen.height*PosicionesNombre[2].y)-30.0f-VariacionPosicionIpad,418.0f,120.0f),Name3,style3HD);
					}
					
					else if(Screen.width>880) {
					Name3=GUI.TextField(new Rect(Screen.width*0.5f-(Screen.width*PosicionesNombre[2].x)-(104.7f),Screen.height*0.5f-(Screen.height*PosicionesNombre[2].y)-30.0f-VariacionPosicionIpad,209.0f,60.0f),Name3,style3);
					}
					
					else if(Screen.width>480) {
					Name3=GUI.TextField(new Rect(Screen.width*0.5f-(Screen.width*PosicionesNombre[2].x)-(110f),Screen.height*0.5f-(Screen.height*PosicionesNombre[2].y)-30.0f-VariacionPosicionIpad,167.0f,48.0f),Name3,style3);
					}
					
					else {
					Name3=GUI.TextField(new Rect(Screen.width*0.5f-(Screen.width*PosicionesNombre[2].x)-(52.35f),Screen.height*0.5f-(Screen.height*PosicionesNombre[2].y)-25f-VariacionPosicionIpad,104.5f,30.0f),Name3,style33G);
					}
					
					// Name3 gets the same 10-character cut and space removal as the other two
					// names.
					if (Name3.Length>10) {
						int lenght=Name3.Length-10;
						Name3=Name3.Remove(10,lenght);
					}
					
					ArrayList indexList=new ArrayList();
					for(int x=0;x<Name3.Length;x++) {
						
						if(Name3[x]==' ') {
							
							indexList.Add(x);
							
						}
					}
					for(int x=indexList.Count-1;x>=0;x--) {
						Name3=Name3.Remove((int)indexList[x],1);
					}
					indexList.Clear();
				}
		
			}
			
			
			// Hides TextoAOcultar while any confirmation is open and shows it again otherwise.
			// Because this runs on every GUI event, the object follows the flags without any other
			// call.
			if(ShowConfirm1 || ShowConfirm2 || ShowConfirm3) {
			
			
			
			TextoAOcultar.active=false;
			}
			
			else {
				
				TextoAOcultar.active=true;
			}
			
			
			// The confirmations are drawn outside the slot block, so they appear alone. Yes clears
			// the slot's data through ClearUserData and closes the dialog; No only closes it. With
			// Idioma 3 the GUI.Box is skipped, and JLabel is emptied on either answer.
			if(ShowConfirm1) {
				
				
					if(Screen.width>1800) {
						
						// The HD box is a fixed 1600x800 rectangle placed 600 pixels above center.
						// Yes and No sit 15% of the screen width either side of center, 50 pixels
						// below it. On a 2048-wide screen, Yes is centered at 1024 - 307.2 =
						// 716.8.
						if(Idioma!=3) GUI.Box (new Rect (Screen.width*0.5f-800.0f,Screen.height*0.5f-600.0f,1600.0f,800.0f),DeleteText[Idioma],style2HD);
												
						// Because of the else-if, the event in which Yes reports a click does not
						// draw the No button.
						if(GUI.Button(new Rect (Screen.width*0.5f-(Screen.width*0.15f)-Yes.width*0.5f,Screen.height*0.5f-Yes.height*0.5f+50.0f,Yes.width,Yes.height),Yes,styleHD)) {
						
						GameSaveSystem.ClearUserData(0);
						ShowConfirm1=false;
						
						if(Idioma==3) JLabel.text=string.Empty;
						
						}
						
						else if(GUI.Button(new Rect (Screen.width*0.5f+(Screen.width*0.15f)-No.width*0.5f,Screen.height*0.5f-No.height*0.5f+50.0f,No.width,No.height),No,styleHD)) {
						
						ShowConfirm1=false;
						
						if(Idioma==3) JLabel.text=string.Empty;
						
						}
						
					}
					
					else if(Screen.width>480) {
						
						// The confirmation has three tiers. Widths from 481 to 1800 draw full-size
						// textures with an 800x400 box, and 480 or less draws half-size textures
						// with a 400x200 box.
						if(Idioma!=3) GUI.Box (new Rect (Screen.width*0.5f-400.0f,Screen.height*0.5f-300.0f,800.0f,400.0f),DeleteText[Idioma],style2);
						
						if(GUI.Button(new Rect (Screen.width*0.5f-(Screen.width*0.15f)-Yes.width*0.5f,Screen.height*0.5f-Yes.height*0.5f+50.0f,Yes.width,Yes.height),Yes,style)) {
						
						GameSaveSystem.ClearUserData(0);
						ShowConfirm1=false;
						
						if(Idioma==3) JLabel.text=string.Empty;
						
						}
						
						else if(GUI.Button(new Rect (Screen.width*0.5f+(Screen.width*0.15f)-No.width*0.5f,Screen.height*0.5f-No.height*0.5f+50.0f,No.width,No.height),No,style)) {
						
						ShowConfirm1=false;
						
						if(Idioma==3) JLabel.text=string.Empty;
						
						}
					}
					
					else {
					
						if(Idioma!=3) GUI.Box (new Rect (Screen.width*0.5f-200.0f,Screen.height*0.5f-100.0f,400.0f,200.0f),DeleteText[Idioma],style23G);
						
						// Half-size buttons subtract a quarter of the texture size, so they stay
						// centered on the same points as the larger tiers.
						if(GUI.Button(new Rect (Screen.width*0.5f-(Screen.width*0.15f)-Yes.width*0.25f,Screen.height*0.5f-Yes.height*0.25f+50.0f,Yes.width*0.5f,Yes.height*0.5f),Yes,style3G)) {
						
						GameSaveSystem.ClearUserData(0);
						ShowConfirm1=false;
						
						if(Idioma==3) JLabel.text=string.Empty;
						
						}
						
						else if(GUI.Button(new Rect (Screen.width*0.5f+(Screen.width*0.15f)-No.width*0.25f,Screen.height*0.5f-No.height*0.25f+50.0f,No.width*0.5f,No.height*0.5f),No,style3G)) {
						
						ShowConfirm1=false;
						
						if(Idioma==3) JLabel.text=string.Empty;
						
						}
					
					}
					
					
				}
				
				// Slot 1's confirmation, identical to slot 0's except that Yes clears index 1.
				if(ShowConfirm2) {
				
				
					if(Screen.width>1800) {
						
						if(Idioma!=3) GUI.Box (new Rect (Screen.width*0.5f-800.0f,Screen.height*0.5f-600.0f,1600.0f,800.0f),DeleteText[Idioma],style2HD);
						
						if(GUI.Button(new Rect (Screen.width*0.5f-(Screen.width*0.15f)-Yes.width*0.5f,Screen.height*0.5f-Yes.height*0.5f+50.0f,Yes.width,Yes.height),Yes,styleHD)) {
						
						GameSaveSystem.ClearUserData(1);
						ShowConfirm2=false;
						
						if(Idioma==3) JLabel.text=string.Empty;
						
						}
						
						else if(GUI.Button(new Rect (Screen.width*0.5f+(Screen.width*0.15f)-No.width*0.5f,Screen.height*0.5f-No.height*0.5f+50.0f,No.width,No.height),No,styleHD)) {
						
						ShowConfirm2=false;
						
						if(Idioma==3) JLabel.text=string.Empty;
						
						}
						
					}
					
					else if(Screen.width>480) {
						
						if(Idioma!=3) GUI.Box (new Rect (Screen.width*0.5f-400.0f,Screen.height*0.5f-300.0f,800.0f,400.0f),DeleteText[Idioma],style2);
						
						if(GUI.Button(new Rect (Screen.width*0.5f-(Screen.width*0.15f)-Yes.width*0.5f,Screen.height*0.5f-Yes.height*0.5f+50.0f,Yes.width,Yes.height),Yes,style)) {
						
						GameSaveSystem.ClearUserData(1);
						ShowConfirm2=false;
						
						if(Idioma==3) JLabel.text=string.Empty;
						
						}
						
						else if(GUI.Button(new Rect (Screen.width*0.5f+(Screen.width*0.15f)-No.width*0.5f,Screen.height*0.5f-No.height*0.5f+50.0f,No.width,No.height),No,style)) {
						
						ShowConfirm2=false;
						
						if(Idioma==3) JLabel.text=string.Empty;
						
						}
					}
					
					else {
					
						if(Idioma!=3) GUI.Box (new Rect (Screen.width*0.5f-200.0f,Screen.height*0.5f-100.0f,400.0f,200.0f),DeleteText[Idioma],style23G);
						
						if(GUI.Button(new Rect (Screen.width*0.5f-(Screen.width*0.15f)-Yes.width*0.25f,Screen.height*0.5f-Yes.height*0.25f+50.0f,Yes.width*0.5f,Yes.height*0.5f),Yes,style3G)) {
						
						GameSaveSystem.ClearUserData(1);
						ShowConfirm2=false;
						
						if(Idioma==3) JLabel.text=string.Empty;
						
						}
						
						else if(GUI.Button(new Rect (Screen.width*0.5f+(Screen.width*0.15f)-No.width*0.25f,Screen.height*0.5f-No.height*0.25f+50.0f,No.width*0.5f,No.height*0.5f),No,style3G)) {
						
						ShowConfirm2=false;
						
						if(Idioma==3) JLabel.text=string.Empty;
						
						}
					
					}
					
					
				}
				
				// Slot 2's confirmation, identical to the others except that Yes clears index 2.
				if(ShowConfirm3) {
				
					if(Screen.width>1800) {
						
						if(Idioma!=3) GUI.Box (new Rect (Screen.width*0.5f-800.0f,Screen.height*0.5f-600.0f,1600.0f,800.0f),DeleteText[Idioma],style2HD);
						
						if(GUI.Button(new Rect (Screen.width*0.5f-(Screen.width*0.15f)-Yes.width*0.5f,Screen.height*0.5f-Yes.height*0.5f+50.0f,Yes.width,Yes.height),Yes,styleHD)) {
						
						GameSaveSystem.ClearUserData(2);
						ShowConfirm3=false;
						
						if(Idioma==3) JLabel.text=string.Empty;
						
						}
						
						else if(GUI.Button(new Rect (Screen.width*0.5f+(Screen.width*0.15f)-No.width*0.5f,Screen.height*0.5f-No.height*0.5f+50.0f,No.width,No.height),No,styleHD)) {
						
						ShowConfirm3=false;
						
						if(Idioma==3) JLabel.text=string.Empty;
						
						}
						
					}
					
					else if(Screen.width>480) {
						
						if(Idioma!=3) GUI.Box (new Rect (Screen.width*0.5f-400.0f,Screen.height*0.5f-300.0f,800.0f,400.0f),DeleteText[Idioma],style2);
						
						if(GUI.Button(new Rect (Screen.width*0.5f-(Screen.width*0.15f)-Yes.width*0.5f,Screen.height*0.5f-Yes.height*0.5f+50.0f,Yes.width,Yes.height),Yes,style)) {
						
						GameSaveSystem.ClearUserData(2);
						ShowConfirm3=false;
						
						if(Idioma==3) JLabel.text=string.Empty;
						
						}
						
						else if(GUI.Button(new Rect (Screen.width*0.5f+(Screen.width*0.15f)-No.width*0.5f,Screen.height*0.5f-No.height*0.5f+50.0f,No.width,No.height),No,style)) {
						
						ShowConfirm3=false;
						
						if(Idioma==3) JLabel.text=string.Empty;
						
						}
					}
					
					else {
					
						if(Idioma!=3) GUI.Box (new Rect (Screen.width*0.5f-200.0f,Screen.height*0.5f-100.0f,400.0f,200.0f),DeleteText[Idioma],style23G);
						
						if(GUI.Button(new Rect (Screen.width*0.5f-(Screen.width*0.15f)-Yes.width*0.25f,Screen.height*0.5f-Yes.height*0.25f+50.0f,Yes.width*0.5f,Yes.height*0.5f),Yes,style3G)) {
						
						GameSaveSystem.ClearUserData(2);
						ShowConfirm3=false;
						
						if(Idioma==3) JLabel.text=string.Empty;
						
						}
						
						else if(GUI.Button(new Rect (Screen.width*0.5f+(Screen.width*0.15f)-No.width*0.25f,Screen.height*0.5f-No.height*0.25f+50.0f,No.width*0.5f,No.height*0.5f),No,style3G)) {
						
						ShowConfirm3=false;
						
						if(Idioma==3) JLabel.text=string.Empty;
						
						}
					
					}
					
					
				}
				
			}
			
	}
}
