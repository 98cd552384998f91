/*
 * Shows one clickable image whose position and size follow the screen width, and on click swaps
 * which level objects are active. OnGUI draws the button only while Fading is false; a click sets
 * Fading and calls Load, which hides every object from index 1 up and shows the children of index
 * 0. ComeBack clears Fading so the button appears again.
 */
using UnityEngine;

public class AboutClippox : MonoBehaviour {

	public Texture2D Img;
	public int NivelDestino;
	public GameObject[] LevelObjs;
	public float posicionx;
	public float posiciony;
	public GUIStyle estilo;
	
	private bool Fading;
	
	// Use this for initialization
	void Start () {
		Fading = false;
		if(Screen.width > 1800){
			// Above 1800 pixels wide the same-named image is loaded from the PreMenuHD resource
			// folder, and OnGUI then doubles the position.
			Img = (Texture2D)Resources.Load("PreMenuHD/"+Img.name);
		}
	}
	
	// Update is called once per frame
	void Update () {
	
		
		
	}
	
	void OnGUI () {
		
		if(!Fading){
			if(Screen.width > 1800){
				if(GUI.Button( new Rect(posicionx *2,posiciony * 2,Img.width,Img.height ),Img,estilo)){
					LoadLevel(NivelDestino);
				}
			} else if(Screen.width > 480){
				if(GUI.Button( new Rect(posicionx,posiciony,Img.width,Img.height ),Img,estilo)){
					LoadLevel(NivelDestino);
				}
			} else{
				// At 480 wide or less the position and size are halved: posicionx 100, posiciony
				// 40 and a 200x80 image give the rect (50, 20, 100, 40).
				if(GUI.Button( new Rect(posicionx * 0.5f,posiciony * 0.5f,Img.width * 0.5f,Img.height * 0.5f ),Img,estilo)){
					LoadLevel(NivelDestino);
				}
			}
		}
	}
	
	void LoadLevel(int Level){
		
		Fading = true;
		Load(Level);
		
		
	}
	
	void Load(int Level){
		// Index 3 is told to ComeBack while still active, before the loop below deactivates it;
		// LevelObjs needs at least four entries.
		if(LevelObjs[3].active){
			LevelObjs[3].BroadcastMessage("ComeBack");
		}
		for(int i = 1; i < LevelObjs.Length; i++){
			
			foreach (Transform child in LevelObjs[i].transform) {
	            child.gameObject.active = false;
	        }
			
			LevelObjs[i].active = false;
			
		}
		
		foreach (Transform child in LevelObjs[0].transform) {
            child.gameObject.active = true;
	    }
		LevelObjs[0].BroadcastMessage("ComeBack");
	}
	
	/// <summary>
	/// Private, so it is reached only by name through SendMessage or BroadcastMessage.
	/// </summary>
	private void ComeBack(){
		Fading = false;
	}
}
