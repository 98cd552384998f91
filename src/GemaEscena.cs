/*
 * Collectible gem: touching it as Clippox activates the puzzle controller, shows the pickup
 * animation, plays a sound and saves the gem as removed; SavedAsActive repeats the controller
 * activation for a gem already saved and removes its parent.
 */
using UnityEngine;

public class GemaEscena : MonoBehaviour {
	
	
	public PuzleController	Controller;
	public GameObject		AnimacionReco;
	public GameObject		Glow;
	
	void OnTriggerEnter(Collider col) {
		
		if(col.tag == "Clippox"){
			if(Controller != null){
				Controller.SetActive();
			}
			
			AnimacionReco.active = true;
			
			UPSound.PlayOneShot("Audio/Gema", 1f);
			GameSaveSystem.SaveObjectState(transform.name, SaveObject.States.REMOVED);
			Destroy(Glow);
			Destroy(gameObject);
		}
	}
	
	public void SavedAsActive(){
		if(Controller != null){
			Controller.SetActive();
		}
		Destroy(transform.parent.gameObject);
	}
}
