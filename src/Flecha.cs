/*
 * Projectile that moves along its right axis by Velocidad times Time.timeScale each frame and
 * probes one unit ahead with a ray limited to the NoClippox mask; any ray hit destroys it, after a
 * Clippox hit receives RecibirFlechazo, while trigger contacts with the listed tags send
 * RecibirGolpeLanzar to Clippox and destroy it.
 */
using UnityEngine;

public class Flecha : MonoBehaviour
{
	private Transform thisTransform;	
	public float Velocidad;
	public LayerMask NoClippox;
	
	// Use this for initialization
	private void Start ()
	{
		thisTransform = transform;
	}
	
	// Update is called once per frame
	private void Update ()
	{
		thisTransform.Translate(thisTransform.right * Velocidad * Time.timeScale);
		
		// A positive speed casts along the arrow's right axis; any other speed casts along world
		// left.
		if(Velocidad > 0){
			RaycastHit hit;
			if(Physics.Raycast(thisTransform.position, thisTransform.right, out hit, 1,NoClippox)){
				if(hit.transform.tag == "Clippox" || hit.transform.tag == "Pared" || hit.transform.tag == "Suelo" || hit.transform.tag == "EnemigoPuerta"){
					if(hit.transform.tag == "Clippox"){
						// 31 when the player lies left of the arrow, 32 when right or level.
						if(hit.transform.position.x < thisTransform.position.x){
							hit.transform.gameObject.SendMessage("RecibirFlechazo",31);
						}else{
							hit.transform.gameObject.SendMessage("RecibirFlechazo",32);
						}
					}
				}
				
				// This runs for every ray hit on the mask, tagged or not; the tag test only
				// decides whether damage is sent.
				Destroy(gameObject);
			}
		}else{
			RaycastHit hit;
			if(Physics.Raycast(thisTransform.position, Vector3.right*-1, out hit, 1,NoClippox)){
				if(hit.transform.tag == "Clippox" || hit.transform.tag == "Pared" || hit.transform.tag == "Suelo" || hit.transform.tag == "EnemigoPuerta"){
					if(hit.transform.tag == "Clippox"){
						if(hit.transform.position.x < thisTransform.position.x){
							hit.transform.gameObject.SendMessage("RecibirFlechazo",31);
						}else{
							hit.transform.gameObject.SendMessage("RecibirFlechazo",32);
						}
					}
				}
				
				Destroy(gameObject);
			}
		}
	}
	
	private void OnTriggerEnter(Collider col){
		
		// Unlike the ray path, a trigger with any other tag is ignored and the arrow keeps flying.
		if(col.tag == "Clippox" || col.tag == "Pared" || col.tag == "Suelo" || col.tag == "EnemigoPuerta"){
			if(col.tag == "Clippox"){
				if(col.gameObject.transform.position.x < thisTransform.position.x){
					col.gameObject.SendMessage("RecibirGolpeLanzar",31);
				}else{
					col.gameObject.SendMessage("RecibirGolpeLanzar",32);
				}
			}
			
			Destroy(gameObject);
		}
	}
}
