/*
 * Looping water drop: the states run Preparar, Caer, the Colisionar splash, then Repetir, which
 * hides the drop for Frecuencia and puts it back at its start point; trigger contacts and
 * ColisionClippox move it from falling to splashing.
 */
using UnityEngine;

public class GotaAgua : BaseAI
{
	public	PackedSprite Sprite;
	public 	LayerMask Layer;
	public	float Frecuencia;
	public	float Velocidad;
	private	float	Aceleracion;
	
	private	Vector3 startPosition;
	private	Transform	thisTransform;
	
	public	bool	HaceDanio;
	
	public	AudioClip Gota;
	
	private void Start ()
	{
		thisTransform = transform;
		startPosition = thisTransform.position;
		ChangeState(Preparar, 0.05f);
		Aceleracion = 0.8f;
	}
	
	// Update is called once per frame
	private void Update ()
	{
		stateAction();
	}
	
	
	//Estados
	
	private void Preparar(){
		
		if(initialising){
			Sprite.PlayAnim(0);			
		}
		
		if(TimeScale > 1) ChangeState(Caer,2);
	}
	
	private void Caer(){
		
		if(initialising){
			Sprite.PlayAnim(1);			
		}
		
		// The speed factor starts at 0.8 and rises by 0.01 each frame, so full Velocidad is
		// reached after about 20 frames of falling.
		if(Aceleracion < 1){
			Aceleracion += 0.01f;
		}
		
		thisTransform.Translate(Vector3.up * -1* Velocidad * Aceleracion *Time.deltaTime);
	}
	
	
	private void Colisionar(){
		
		if(initialising){
			Sprite.PlayAnim(2);
			
			UPSound.PlayOneShot(Gota, 0.6f,  transform.position, AudioRolloffMode.Linear, 20, 70);
		}
		
		if(TimeScale > 1) ChangeState(Repetir, Frecuencia);
	}
	
	private void PreColisionar(){
		
		thisTransform.Translate(Vector3.up * -1* Velocidad * Aceleracion *Time.deltaTime);
		
		if(TimeScale > 1) ChangeState(Colisionar,0.24f);
	}
	
	private void Repetir(){
		
		if(initialising){
			// Moves the drop off its path for the Frecuencia wait; the branch below restores
			// startPosition and the 0.8 speed factor.
			thisTransform.position = new Vector3(1000,1000,1000);
		}
		
		if(TimeScale > 1){
			Aceleracion = 0.8f;
			thisTransform.position = startPosition;
			ChangeState(Preparar, 0.05f);
		}
	}
	
	private void OnTriggerEnter(Collider col){
		
		if(col.transform.tag == "Suelo" || col.transform.tag == "Pared"){
			ChangeState(Colisionar,0.24f);
		}
		
		else if(col.transform.name == "Pinchos"){
			// Spikes get PreColisionar, which keeps the drop falling for a short 0.05 delay before
			// the splash.
			ChangeState(PreColisionar,0.05f);
		}
			
	
	}
	
	private void OnTriggerExit(Collider col){
		
		// Leaving a floor or wall collider also restarts the splash.
		if(col.transform.tag == "Suelo" || col.transform.tag == "Pared"){
			ChangeState(Colisionar,0.24f);
		}
	}
	
	public void ColisionClippox(){
		ChangeState(Colisionar,0.24f);
	}
}
