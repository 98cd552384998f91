using UnityEngine;

public class BolaGaspa : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	/// <summary>
	/// Hits the hero for one. Anything not tagged GaspaJefe destroys both the ball and its parent.
	/// </summary>
	void OnCollisionEnter(Collision hit){
		if(hit.gameObject.tag == "Clippox"){
			hit.gameObject.SendMessage("RecibirGolpe", 1);
		}
		
		if(hit.gameObject.tag != "GaspaJefe"){
			Destroy(transform.parent.gameObject);
			Destroy(gameObject);
		}
	}
}
