/*
 * Timed spike trap: Abajo and Arriba swap every Tiempo seconds with a sound, and Arriba adds the
 * raise animation and smoke; a player inside the trigger while the spikes are up is hit once per
 * entry, and the static death event moves the trap to ClippoxDead.
 */
using UnityEngine;

public class PinchosAuto : BaseAI
{
	public 	PackedSprite Sprite;
	public	CharacterMaster Clippox;
	
	private	Transform thisTransform;
	private	bool Inside;
	
	public	float	Tiempo;

	public	GameObject	Humo;

	public	AudioClip AudioPinchos1;
	
	private void Start ()
	{
		Clippox = GameObject.Find("Clippox").GetComponent<CharacterMaster>();		
		thisTransform = transform;
		ChangeState(Abajo, 2.0f);
		
		// This handler sits on a static event, so OnDisable must remove it, or a disabled or
		// destroyed trap would keep getting calls.
		CharacterMaster.OnClippoxDie += OnClippoxDie;
		
	}
	
	private void OnClippoxDie(){
		
		ChangeState(ClippoxDead, 2.0f);
	}
	
	private void ClippoxDead(){
		// ClippoxDead never changes state, so the spike cycle stops for good.
		if(initialising){
			if(audio != null){
				audio.Stop();
				
			}
		}
	}
	
	//When your object is destroyed!
	void OnDisable() {
		CharacterMaster.OnClippoxDie -= OnClippoxDie;
	}
	
	private void Update(){
		stateAction();
	}
	
	//Estados
	
	public void Abajo(){
		
		if(initialising){
			Sprite.StopAnim();
			
			UPSound.PlayOneShot(AudioPinchos1, 0.3f, transform.position, AudioRolloffMode.Linear, 35, 60);
			
		}
		
		if(TimeScale > 1) ChangeState(Arriba, Tiempo);
	}
	
	public void Arriba(){
		
		if(initialising){
			Sprite.PlayAnim(0);
			
			Instantiate(Humo, new Vector3(this.transform.position.x , this.transform.position.y + 0.85f, this.transform.position.z), Quaternion.identity);
			
			UPSound.PlayOneShot(AudioPinchos1, 0.3f, transform.position, AudioRolloffMode.Linear, 35, 60);

		}
		
		// Inside is cleared after one hit, so standing on the raised spikes does not hit again
		// until the trigger is entered again.
		if(Inside){
			
			// 51 when the player is left of the spikes, 52 otherwise.
			if(Clippox.transform.position.x < thisTransform.position.x){
				Clippox.RecibirGolpeLanzar(51);
			}else{
				Clippox.RecibirGolpeLanzar(52);
			}			
			Inside = false;
		}
		
		if(TimeScale > 1) ChangeState(Abajo, Tiempo);
	}
	
	private void Hielo(){
		
	}
	
	//También trigger----------
	private void OnTriggerEnter(Collider col){
		if(col.tag == "Clippox"){
			Inside = true;
		}
	}
	
	private	void OnTriggerExit(Collider col){
		if(col.tag == "Clippox"){
			Inside = false;
		}
	}
}
