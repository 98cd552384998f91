/*
 * Breakable wooden barrier: each Lanzazo shakes the parent, plays a random impact sound and spawns
 * particles, and the fifth call plays a break sound, saves the parent as SPECIAL01 and destroys
 * it.
 */
using System;
using UnityEngine;

public class Maderitas : MonoBehaviour
{
	public	GameObject	Particulas;
	
	private float Vidas = 5;
	
	// Use this for initialization
	void Start () {		
		// Screens wider than 1800 pixels load a higher-resolution texture from Resources.
		if(Screen.width > 1800)
		{
			transform.parent.renderer.material.mainTexture = Resources.Load("FondosHD/Maderitas" , typeof(Texture2D)) as Texture2D;
		}
		
	}
	
	// Update is called once per frame
	private void Update ()
	{
	
	}
	
	
	public void Lanzazo(){
		iTween.ShakePosition(this.transform.parent.gameObject, new Vector3(0.2f,0), 0.2f);
		
		// Values run from 0 to 4, and 0 falls to the default branch, so impacto4 plays two times
		// in five.
		int randomSound = UnityEngine.Random.Range(0,5);
		
		
		switch(randomSound){
		case 1:
			UPSound.PlayOneShot("Audio/Calavera_impacto1",0.8f);
			break;		
		case 2:
			UPSound.PlayOneShot("Audio/Calavera_impacto2",0.8f);
			break;		
		case 3:
			UPSound.PlayOneShot("Audio/Calavera_impacto3",0.8f);
			break;		
		case 4:
			UPSound.PlayOneShot("Audio/Calavera_impacto4",0.8f);
			break;	
		default:
			UPSound.PlayOneShot("Audio/Calavera_impacto4",0.8f);
			break;
		}		
		
		Instantiate(Particulas, this.transform.position, Quaternion.identity);
		
		Vidas -= 1;
		
		if(Vidas <= 0){
			UPSound.PlayOneShot("Audio/Romper_madera1",0.8f);
			GameSaveSystem.SaveObjectState(transform.parent.gameObject.name, SaveObject.States.SPECIAL01);
			Destroy(transform.parent.gameObject);
		}
	}
}
