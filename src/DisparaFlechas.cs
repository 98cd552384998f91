/*
 * Arrow launcher: the single Lanzar state spawns a Flecha prefab at PosicionDisparo with a random
 * sound, then re-enters itself once TimeScale passes 1, giving one arrow per TiempoEntreFlechas
 * period.
 */
using System;
using UnityEngine;

public class DisparaFlechas : BaseAI
{

	public GameObject Flecha;
	public float TiempoEntreFlechas;
	public Transform PosicionDisparo;
	public	bool EsIzquierda;
	
	//Audios
	public	AudioClip	Audio1;
	public	AudioClip	Audio2;
	public	AudioClip	Audio3;

	// Use this for initialization
	private void Start ()
	{
		ChangeState(Lanzar,TiempoEntreFlechas);
	}
	
	// Update is called once per frame
	private void Update ()
	{
		stateAction();
	}
	
	//STATES--------------------------------------------
	
	private	void Lanzar(){
		
		if(initialising){
			GameObject flecha = (GameObject)Instantiate(Flecha, PosicionDisparo.position, Quaternion.identity);
			if(EsIzquierda){
				// Turns the arrow 180 degrees about z so that its right axis, which Flecha moves
				// along, points left.
				flecha.transform.eulerAngles = new Vector3(0,0,180);
			}
			// Range over ints returns 0 to 3, and 3 falls to the default branch, so Audio3 plays
			// half the time.
			switch(UnityEngine.Random.Range(0,4)){
			case 0: UPSound.PlayOneShot(Audio1, 1 , transform , AudioRolloffMode.Linear , 30 , 60); break;
			case 1: UPSound.PlayOneShot(Audio2, 1 , transform , AudioRolloffMode.Linear , 30 , 60); break;
			case 2: UPSound.PlayOneShot(Audio3, 1 , transform , AudioRolloffMode.Linear , 30 , 60); break;
			default: UPSound.PlayOneShot(Audio3, 1 , transform , AudioRolloffMode.Linear , 30 , 60); break;	
			}
		}
		
		
		if(TimeScale>1){
			ChangeState(Lanzar,TiempoEntreFlechas);
		}
	}
	
	
	
	//--------------------------------------------------
	
	
	
	
	
}
