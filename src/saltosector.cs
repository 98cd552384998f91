/*
 * Fades the screen to black and loads another scene when the hero enters this trigger after the
 * spawn point reports him in place. LanzarFundido starts the same fade from outside.
 */
using UnityEngine;
using System.Collections;

public class saltosector : MonoBehaviour {

	
	public string NivelDestino;
	public Texture2D Fade;
 	private bool Fundir;
	private float trans;
	
	public bool Viejo;
	public int IDViejo = -1;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	}
	
	void OnTriggerEnter (Collider Clippox) {
		if (Clippox.tag == "Clippox" && SpawnPointSystem.CharacterInPosition) {
			
			CharacterMaster CMaux = Clippox.GetComponent<CharacterMaster>();
			
			// While the hero's current state is Cayendo or HitThrowState no fade starts; his
			// velocity is stopped instead.
			if(CMaux.stateAction.Method.Name != "Cayendo" && CMaux.stateAction.Method.Name != "HitThrowState"){
				StartCoroutine("FundirANegro");
			} else{
				CMaux.StopVelocity();
			}
		}
		
	}
	
	public void LanzarFundido(){
		StartCoroutine("FundirANegro");
	}
	
	IEnumerator FundirANegro(){
			
		Fundir = true;
		
		// Raises the fade alpha and lowers the listener volume in 0.2 steps every 0.05 s.
		for(float i = 0;i <= 1;i += 0.2f){
				
			trans = i;
			AudioListener.volume = 1-i;
			yield return new WaitForSeconds(0.05f);
		}
		yield return new WaitForSeconds(0.01f);
		// The key joins the current user, "Viejo" and IDViejo, e.g. "AViejo2"; a missing key reads
		// as 0, so the default loads NivelDestino rather than the scene four build indices ahead.
		if(Viejo && PlayerPrefs.GetInt(GameSaveSystem.GetCurrentUser() + "Viejo" + IDViejo) ==  1) {
			Application.LoadLevel(Application.loadedLevel +4);
		} else{
			Application.LoadLevel (NivelDestino);
		}
		
	}
	
	void OnGUI () {
		// trans sets the alpha of the fade texture drawn below.
		GUI.color = new Color(1,1,1,trans);
		if(Fundir){
			GUI.DrawTexture(new Rect(0,0,Screen.width,Screen.height),Fade);
		}
	}
}
