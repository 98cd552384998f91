/*
 * Follows the Clippox transform, or whatever ChangeTarget sets, but clamps x and y so that a
 * main-camera view of the current size stays inside a 140 by 80 box centred on ScenePosition.
 */
using UnityEngine;

public class Luz : MonoBehaviour
{
	private Transform Clippox;
	private Transform thisTransform;
	public	Transform ScenePosition;
	
	float LimiteIzquierda;
	float LimiteDerecha;
	float LimiteArriba;
	float LimiteAbajo;
	
	Vector2 velocity;
	float Dampx;
	float Dampy;		
	
	
	// Use this for initialization
	private void Start ()
	{
		thisTransform = transform;
		
		LimiteArriba = ScenePosition.position.y + 40 - Camera.mainCamera.orthographicSize;
		LimiteAbajo = ScenePosition.position.y -40 + Camera.mainCamera.orthographicSize;
		// With orthographic size 10 and aspect 1.5 the half-width is 15, so x ranges from
		// ScenePosition.x - 55 to + 55 and y from - 30 to + 30.
		LimiteIzquierda = ScenePosition.position.x -70 + Camera.mainCamera.orthographicSize * Camera.mainCamera.aspect;
		LimiteDerecha = ScenePosition.position.x + 70 - Camera.mainCamera.orthographicSize * Camera.mainCamera.aspect;
		
		GameObject Auxiliar = GameObject.Find("Clippox");
		Clippox = Auxiliar.transform;
	}
	
	// Update is called once per frame
	private void Update ()
	{
		Dampx = Mathf.Clamp(Clippox.position.x,LimiteIzquierda , LimiteDerecha);
		Dampy = Mathf.Clamp(Clippox.position.y,LimiteAbajo ,LimiteArriba);
		
		thisTransform.position = new Vector3(Dampx , Dampy ,thisTransform.position.z);
	}

	
	public void ChangeTarget(Transform newTarget){
		Clippox = newTarget;
	}
}
