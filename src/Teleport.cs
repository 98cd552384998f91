/*
 * Shows an action button while the hero stands in this trigger and moves him when it is pressed. A
 * touch beginning on the button sets Active, and the CustomUpdate coroutine, polling every tenth
 * of a second, then calls MoveTo. A local move hides the hero, disables the destination, and after
 * 0.8 s has it call ComesFromTransport, re-enabling both after 0.6 s more. A remote move fades the
 * camera, destroys the hero and loads NivelDestino a second later. The button slides in and out
 * through iTween calling OnPositionUpdate, and is hidden once the hero dies.
 */
using UnityEngine;
using System.Collections;

public class Teleport : MonoBehaviour {
	public bool IsRemote;
	public GameObject ObjectForRemote;
	public string NivelDestino;
	public Transform Destino;
	public Texture2D Button;
	public Transform PosicionAparecer;
	public GameObject TeleportAppear;
	[HideInInspector]
	public GUIStyle Style;
	
	private bool Active;
	private bool TriggerInside;
	private bool isTransport;
	private bool CanTeleport;
	
	private Transform Clippox;
	private GameObject ClippoxGO;

	/// <summary>
	/// OnGUI draws the button at Screen.height minus ButtonIncrease, which runs from 0 to
	/// Button.height, so it slides up from below the bottom edge: with height 768 and a 100-pixel
	/// button it ends at y 668.
	/// </summary>
	private float ButtonStartPosition;
	private float ButtonIncrease;
	public Texture2D Fade;
	
	public AudioClip Teletransporte;
	/// <summary>
	/// Moves the button 200 pixels to the left on screens wider than 960.
	/// </summary>
	private float VariacioniPad;
	private bool ClippoxAlive = true;
	
	// Use this for initialization
	void Start () {
		
		if(Screen.width > 960){ //iPads ajustamos el tamaño
			VariacioniPad = 200;
		}
		if(Screen.width > 1800){
			Button = Resources.Load("PreMenuHD/Action") as Texture2D;
		}
		ClippoxAlive = true;
		Active = false;
		TriggerInside = false;
		isTransport = false; 
		CanTeleport = true;
		ButtonIncrease = 0;
		ButtonStartPosition = Screen.height;
		
		ClippoxGO = GameObject.Find("Clippox");
		if(ClippoxGO){
			Clippox = ClippoxGO.transform;
		}
		// Subscribed also when the hero appears after this start, as CustomUpdate then finds him.
		CharacterMaster.OnClippoxDie += OnClippoxDie;
		
		StartCoroutine("CustomUpdate");
		
		if(IsRemote && Application.loadedLevelName[0] == 'V'){
			ClippoxGO.renderer.enabled = false;
		}
		
	}
	
	void Update () {
		// Hit rect uses ButtonIncrease - height as y because touch coordinates start at the
		// bottom, while OnGUI draws from the top; 480 wide or less it is the half-size button.
		Rect ActionButton = new Rect(Screen.width * 0.5f - Button.width * 0.5f - VariacioniPad,ButtonIncrease - Button.height,Button.width,Button.height);
		if(Screen.width <= 480){
			ActionButton = new Rect(Screen.width * 0.5f - Button.width * 0.25f - VariacioniPad,ButtonIncrease * 0.5f - Button.height,Button.width * 0.5f,Button.height);
		}
			
		if (TriggerInside && CanTeleport && ClippoxAlive && !CharacterMaster.OnlyHideInterface){
					
			for(int i=0;i<Input.touchCount;i++){
				if(Input.touches[i].phase == TouchPhase.Began && ActionButton.Contains(Input.touches[i].position) || Input.GetKeyDown(KeyCode.P)){
					Active = true;
				}
			}
		}
	}
	
	public void OnClippoxDie(){
		ClippoxAlive = false;
	}
	
	/// <summary>
	/// Unsubscribes so the static death event stops calling into this destroyed component.
	/// </summary>
	void OnDestroy(){
		CharacterMaster.OnClippoxDie -= OnClippoxDie;
	}
	
	/// <summary>
	/// Restarts itself by name after each wait, so it keeps running for the object's life; until
	/// the hero exists it only keeps looking him up.
	/// </summary>
	IEnumerator CustomUpdate(){
		if(!Clippox){
			ClippoxGO = GameObject.Find("Clippox");
			if(ClippoxGO){
				Clippox = ClippoxGO.transform;
			}
		} else{
			if (TriggerInside && Active && CanTeleport){
				MoveTo(Destino);
			}
		}
		yield return new WaitForSeconds(0.1f);		
		StartCoroutine("CustomUpdate");
	} 

	
	void OnGUI () {
		
		if (TriggerInside && CanTeleport && ClippoxAlive && !CharacterMaster.OnlyHideInterface){
			if(Screen.width > 480){
				GUI.Box(new Rect(Screen.width * 0.5f - Button.width * 0.5f - VariacioniPad,ButtonStartPosition-ButtonIncrease,Button.width,Button.height),Button,Style);
			} else{
				GUI.Box(new Rect(Screen.width * 0.5f - Button.width * 0.25f - VariacioniPad,ButtonStartPosition-ButtonIncrease * 0.5f,Button.width * 0.5f,Button.height),Button,Style);
			}
		}
	}
	
	/// <summary>
	/// Both paths clear TriggerInside and set isTransport, so the exit trigger from this jump hides
	/// the button at once instead of starting the slide-out tween.
	/// </summary>
	void MoveTo(Transform Destino){
		if(IsRemote){
			iTween.CameraFadeOrSwapCurrent(Fade, 200);
			iTween.CameraFadeTo(1.0f,1.0f);
			Instantiate(ObjectForRemote);
			StartCoroutine("LoadLevelAfterTime");
			CanTeleport = false;
			isTransport = true;
			Clippox.position = PosicionAparecer.position;
			TriggerInside = false;
			MeshRenderer ClippoxRenderer = Clippox.GetComponent<MeshRenderer>();
			ClippoxRenderer.enabled = false;
			Destroy(ClippoxGO);
		} else{
			CanTeleport = false;
			StartCoroutine("MovingTo");
			isTransport = true;
			Clippox.position = PosicionAparecer.position;
			TriggerInside = false;
			MeshRenderer ClippoxRenderer = Clippox.GetComponent<MeshRenderer>();
			ClippoxRenderer.enabled = false;
			
		}
	}
	
	IEnumerator LoadLevelAfterTime(){
		
		yield return new WaitForSeconds(1f);
		Application.LoadLevel(NivelDestino);
	}
	
	/// <summary>
	/// Destino is the destination teleport; DisableTeleport keeps it from firing while the hero
	/// arrives, and ComesFromTransport marks him as inside there with the button already raised.
	/// </summary>
	IEnumerator MovingTo(){
		Destino.SendMessage("DisableTeleport");
		yield return new WaitForSeconds(0.8f);
		if(!IsRemote){
			Destino.SendMessage("ComesFromTransport");
		}
		yield return new WaitForSeconds(0.6f);
		MeshRenderer ClippoxRenderer = Clippox.GetComponent<MeshRenderer>();
		ClippoxRenderer.enabled = true;
		CanTeleport = true;
		Active = false;
		ClippoxGO.SendMessage("ResetBlocks");
		Destino.SendMessage("EnableTeleport");
	}
	
	void OnPositionUpdate(float UpdateValue){
		ButtonIncrease = UpdateValue;
	}
	
	void guiOut(){
		TriggerInside = false;
	}
	
	public void DisableTeleport(){
		CanTeleport = false;
	}
	public void EnableTeleport(){
		CanTeleport = true;
	}
	
	public void ComesFromTransport(){
		TriggerInside = true;
		isTransport = true;
		// Spawns the arrival effect 0.6 above this teleport at z -3.
		Instantiate(TeleportAppear, new Vector3(transform.position.x, transform.position.y+0.6f, -3), Quaternion.identity);
		UPSound.PlayOneShot(Teletransporte, 1f);
	}
	
	/// <summary>
	/// A normal entry tweens the button up over 0.2 s; an entry right after a transport shows it at
	/// full height at once and clears isTransport.
	/// </summary>
	void OnTriggerEnter (Collider Clippox) {
		if (Clippox.tag == "Clippox") {
			TriggerInside = true;
			
			if(!isTransport){
				iTween.ValueTo(gameObject, iTween.Hash("from", 0f, "to", Button.height, "time", 0.2f, "onupdate", "OnPositionUpdate"));
			} else{
				ButtonIncrease = Button.height;
				isTransport = false;
			}
		}
	}
	
	void OnTriggerExit (Collider Clippox) {
		if (Clippox.tag == "Clippox") {
			if(!isTransport){
				// guiOut clears TriggerInside only when the slide-down finishes, so the button
				// stays drawn while it moves out.
				iTween.ValueTo(gameObject, iTween.Hash("from", Button.height, "to", 0f, "time", 0.2f, "onupdate", "OnPositionUpdate","oncomplete", "guiOut"));
			} else{
				TriggerInside = false;
				isTransport = false;
			}
		}
	}
}
