/*
 * Hurts the player by proximity: on every second frame it compares the squared distance to the
 * Clippox object with Radio and calls RecibirGolpeLanzarCuchillas with 51 when the player is to
 * the left and 52 otherwise.
 */
using UnityEngine;

public class DanioPinchos : MonoBehaviour {
	
	private CharacterMaster ClippoxS;
	private Transform Clippox;
	private Transform thisTransform;
	public GameObject Hijo;
	
	/// <summary>
	/// This is compared with a squared distance, so 74 means about 8.6 units, and the 64 used for
	/// CuchillaGiratoriaP means 8 units.
	/// </summary>
	private float Radio = 74;
	// Use this for initialization
	void Start () {
		thisTransform = transform;
		Clippox = GameObject.Find("Clippox").transform;
		ClippoxS = (CharacterMaster)GameObject.Find("Clippox").GetComponent("CharacterMaster");
		
		if(transform.name == "CuchillaGiratoriaP") Radio = 64;
	}
	
	// Update is called once per frame
	void Update () {
		
		if(Clippox != null){
			Debug.Log((thisTransform.position - Clippox.position).sqrMagnitude);
			if(Time.frameCount % 2 == 0){
				
			
				if((thisTransform.position - Clippox.position).sqrMagnitude < Radio){
					if(Clippox.position.x < thisTransform.position.x){
						ClippoxS.RecibirGolpeLanzarCuchillas(51);
					}else{
						ClippoxS.RecibirGolpeLanzarCuchillas(52);
					}			
				}
				
			}
		}
	}
	
	void MoverCompletado(){
		if(Hijo != null){
			Hijo.SendMessage("MoverCompletado");
		}
	}
}
