using UnityEngine;

/// <summary>
/// Moves once to DestinoFinal and back, then follows the target at a fixed offset while
/// MapliFollow.Fired is set.
/// </summary>
public class SeguirXY : MonoBehaviour {
	
	public Transform target;
	private Vector3 StartPosition;
	private Transform thisTransform;
	private Vector2 offset;
	private bool Showed;
	
	public float TiempoRecorrido;
	public Transform DestinoFinal;
	
	void Start () {
		// Calculamos la distancia entre el objeto y el objetivo quer queramos seguir... En este caso el Player.
		offset = new Vector2(transform.position.x - target.position.x , transform.position.y - target.position.y);
		thisTransform = transform;
		StartPosition = thisTransform.position;
		iTween.MoveTo(gameObject,iTween.Hash("position",DestinoFinal.position,"time",TiempoRecorrido,"oncomplete","GoBack","easetype",iTween.EaseType.linear)); 
		
	}
	// Update is called once per frame
	void Update () {
		// El target no sera el jugador si no un objeto vacio que recogera la posicion del jugador, asi podremos hacer que cuando el personaje muera, el seguimiento se corte.
		if(MapliFollow.Fired && target && Showed){
			thisTransform.position = new Vector3(target.position.x + offset.x , target.position.y + offset.y, thisTransform.position.z);
		}
	}
	
	
	public void GoBack(){
		iTween.MoveTo(gameObject,iTween.Hash("position",StartPosition,"time",TiempoRecorrido,"oncomplete","Ready","easetype",iTween.EaseType.linear));
	}
	
	public void Ready(){
		Showed = true;
	}
	
	/// <summary>
	/// Call this after moving the object, so following resumes from the new gap.
	/// </summary>
	public void CalcOffset(){
		offset = new Vector2(transform.position.x - target.position.x , transform.position.y - target.position.y);
		
	} 
	
	public void Reset(){
		Showed = true;
		// Jumping to StartPosition first makes GoBack a zero-distance tween that only fires Ready
		// again after TiempoRecorrido.
		thisTransform.position = StartPosition;
		MapliFollow.Fired = false;
		GoBack();
	}
	
	
}
