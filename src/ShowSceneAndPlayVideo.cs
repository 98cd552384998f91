/*
 * One-shot scene exit: the first trigger contact focuses the level camera on FocusPoint and starts
 * a coroutine that can play a sound, waits until 0.1 s before FocusTime ends, unlocks a per-user
 * pref and loads VideoLevel.
 */
using UnityEngine;
using System.Collections;

public class ShowSceneAndPlayVideo : MonoBehaviour {
	
	public	string	VideoLevel;
	
	//CAMERA STUFF
    private  CamaraSeguir _camera;
    public	 float FocusTime;
    public	 float FocusDistance;
    public   Transform FocusPoint;
    private	 bool	Focused = false;
    //

	//PREF TO UNLOCK
	public	string	PrefToUnlockIfNeeded;
	
	
	//Sonido
	public	AudioClip	Pirin;
	public	bool	ReproducirSonido;
	
	[HideInInspector]
	public	GUIStyle	Style;
	
	
	// Use this for initialization
	void Start () {
		_camera = GameObject.Find("CamaraNivel").GetComponent<CamaraSeguir>();
	}
	
	IEnumerator PlayVideoAfterTime(){
		if(ReproducirSonido){
			
			UPSound.PlayOneShot(Pirin, 0.7f);
		}
	    yield return new WaitForSeconds(FocusTime - 0.1f);
		//Activamos la pref
		if(PrefToUnlockIfNeeded != string.Empty){
			// The key carries the current user's prefix, and AddSavedKey records that same key.
			PlayerPrefs.SetInt(GameSaveSystem.GetCurrentUser()+PrefToUnlockIfNeeded, 1);
			GameSaveSystem.AddSavedKey(GameSaveSystem.GetCurrentUser()+PrefToUnlockIfNeeded);
		}
		
		Application.LoadLevel(VideoLevel);
	}
	
	void OnTriggerEnter(Collider hit) {
		// Any collider can trigger this, and Focused stops later contacts from restarting the
		// focus and the coroutine.
		if(Focused) return;
		Focused = true;
	    _camera.CenterAtPoint2(FocusTime, FocusPoint.position, FocusDistance);
		StartCoroutine("PlayVideoAfterTime");
	}
}
