/*
 * Moves this camera after the object named "Clippox" with SmoothDamp, clamped to a box around
 * ScenePosition, and runs two kinds of timed focus on a point. CenterAtPoint sets state that
 * Update plays out frame by frame: it pans to the point, zooms toward Distance, then calls ShowG
 * and zooms back to size 15. CenterAtPoint2 uses iTween value tweens whose callbacks set position
 * and size, waits FocusTime, then tweens back to Clippox. Focus stops Update from moving the
 * camera for that whole sequence. Both methods call HideG on Clippox, so it must already have been
 * found.
 */
using UnityEngine;
using System.Collections;

public class CamaraSeguir : MonoBehaviour {
	
	private Transform target;
	private CharacterMaster Clippox;
	private Transform thisTransform;
	private Vector2 velocity;
	private float Dampx,Dampy;
	private float StartFocusTime;
	private bool FocusAtPoint;
	private Vector3 FocusPoint;
	private float FocusTime;
	private float FocusDistance;
	private float DistanceTime;
	private bool DecreaseFocusDistance;
	private bool Focus;
	
	public float smoothTime = 0.3F;
	public float slowTime = 1F;
	public bool CouldZoomMore = true;
	
	public Transform ScenePosition;
	
	private float LimiteIzquierda;
	private float LimiteDerecha;
	private float LimiteArriba;
	private float LimiteAbajo;
	
	[HideInInspector]
	public float LimiteIzquierdav;
	[HideInInspector]
	public float LimiteDerechav;
	[HideInInspector]
	public float LimiteArribav;
	[HideInInspector]
	public float LimiteAbajov;
	
	void Awake () {
		if (Screen.width > 960) {
		}
	}
	void Start () {
		
		// Each limit is the scene half-extent (58 wide, 29.1 high) minus the camera's half view,
		// so the view's edge stays inside the box; with y 0 and size 15 the centre stays between
		// -14.1 and 14.1. They are computed once, from the size at Start.
		LimiteArriba = ScenePosition.position.y + 29.1f - Camera.mainCamera.orthographicSize;
		LimiteAbajo = ScenePosition.position.y -29.1f + Camera.mainCamera.orthographicSize;
		LimiteIzquierda = ScenePosition.position.x - 58f + Camera.mainCamera.orthographicSize * Camera.mainCamera.aspect;
		LimiteDerecha = ScenePosition.position.x + 58f - Camera.mainCamera.orthographicSize * Camera.mainCamera.aspect;

		
		// The focus sequences clamp against these public copies and the normal follow clamps
		// against the private limits, so the two differ only if the copies are changed.
		LimiteAbajov = LimiteAbajo;
		LimiteArribav = LimiteArriba;
		LimiteDerechav = LimiteDerecha;
		LimiteIzquierdav = LimiteIzquierda;
		
		StartFocusTime = 0f;
		
		FocusDistance = 0f;
		DistanceTime = 0f;
		DecreaseFocusDistance = false;
		FocusAtPoint = false;
		thisTransform = transform;
		
		GameObject ClippoxPosition = GameObject.Find("Clippox");
		if(ClippoxPosition !=null){
			Clippox =  ClippoxPosition.GetComponent<CharacterMaster>();
			target = ClippoxPosition.GetComponent("Transform") as Transform;
			thisTransform.position = new Vector3 (target.position.x, target.position.y, thisTransform.position.z);
		}
	}
	
	// Update is called once per frame
	void Update () {
		
		if(DecreaseFocusDistance)
		{
			// Lerp clamps its fraction to 1, so the size lands exactly on 15 once slowTime has
			// passed and the equality check below can end the zoom-out; with slowTime 1, half a
			// second in, the size is midway between FocusDistance and 15.
			DistanceTime = ((Time.time - StartFocusTime)/slowTime);
			float FinalFocusDistance = 15f;
			camera.orthographicSize = Mathf.Lerp(FocusDistance, FinalFocusDistance, DistanceTime);
			if(camera.orthographicSize == FinalFocusDistance)
			{
				DecreaseFocusDistance = false;	
			}
		}
		
		// Until Clippox exists the camera keeps searching for it each frame, and it jumps onto it
		// when found.
		if(target == null){
			GameObject Clippoxtarget =  GameObject.Find("Clippox");
			if(Clippoxtarget!=null){
				Clippox =  GameObject.Find("Clippox").GetComponent<CharacterMaster>();
				target = Clippoxtarget.GetComponent("Transform") as Transform;
				thisTransform.position = new Vector3 (target.position.x, target.position.y, thisTransform.position.z);
			}
		}
		else{
			if(Focus == false)
			{
				if(FocusAtPoint){
					Dampx = Mathf.SmoothDamp(thisTransform.position.x,FocusPoint.x,ref velocity.x, slowTime,80);
					Dampy = Mathf.SmoothDamp(thisTransform.position.y,FocusPoint.y,ref velocity.y, slowTime,80);
					Dampx = Mathf.Clamp(Dampx,LimiteIzquierdav,LimiteDerechav);
					Dampy = Mathf.Clamp(Dampy,LimiteAbajov,LimiteArribav);
					thisTransform.position = new Vector3 (Dampx,Dampy,thisTransform.position.z);
					
					// The zoom-in takes five times slowTime, running from 15 toward FocusDistance,
					// so slowTime 1 needs 5 seconds to reach it.
					DistanceTime = ((Time.time - StartFocusTime)/(slowTime * 5f));
					float FinalFocusDistance = 15f;
					camera.orthographicSize = Mathf.Lerp(FinalFocusDistance, FocusDistance, DistanceTime);
					if(Time.time > StartFocusTime + FocusTime)
					{
						FocusAtPoint = false;
						Clippox.ShowG();
						// Resetting the start time makes the zoom-out fraction above count from
						// this moment.
						StartFocusTime = Time.time;
						DecreaseFocusDistance = true;
					}
					
				}
				else if(DecreaseFocusDistance)
				{
					// While the size returns to 15, the camera stays on FocusPoint, with
					// DistanceTime as the smoothing time.
					Dampx = Mathf.SmoothDamp(thisTransform.position.x,FocusPoint.x,ref velocity.x, DistanceTime,80);
					Dampy = Mathf.SmoothDamp(thisTransform.position.y,FocusPoint.y,ref velocity.y, DistanceTime,80);
					Dampx = Mathf.Clamp(Dampx,LimiteIzquierdav,LimiteDerechav);
					Dampy = Mathf.Clamp(Dampy,LimiteAbajov,LimiteArribav);
					thisTransform.position = new Vector3 (Dampx,Dampy,thisTransform.position.z);
				}
				else
				{
					// Normal following, used when no focus is active.
					Dampx = Mathf.SmoothDamp(thisTransform.position.x,target.position.x,ref velocity.x, smoothTime,80);
					Dampy = Mathf.SmoothDamp(thisTransform.position.y,target.position.y,ref velocity.y, smoothTime,80);
					Dampx = Mathf.Clamp(Dampx,LimiteIzquierda,LimiteDerecha);
					Dampy = Mathf.Clamp(Dampy,LimiteAbajo,LimiteArriba);
					thisTransform.position = new Vector3 (Dampx,Dampy,thisTransform.position.z);
				}
			}
		}
	}
	
	// Con este metodo haremos que la cámara fije un punto determinado durante un tiempo em segundos a una velocidad.
	public void CenterAtPoint (float time, Vector3 Point, float Distance) {
		
		Clippox.HideG();
		StartFocusTime = Time.time;
		FocusTime = time;
		FocusDistance = Distance;
		FocusPoint = Point;
		FocusAtPoint = true;
	}
	
	
	// Con este metodo haremos que la cámara fije un punto determinado durante un tiempo em segundos a una velocidad.
	public void CenterAtPoint2 (float time, Vector3 Point, float Distance) {
		Clippox.HideG();
		Vector3 targetPosition = new Vector3(Point.x,Point.y,thisTransform.position.z);
		// Both tweens last 2 seconds and ignore the time scale. Only the size tween has a
		// completion callback, so that is the one that starts the wait.
		iTween.ValueTo(gameObject,iTween.Hash("from",thisTransform.position,"to",targetPosition,"time",2f,"onupdate","MovementUpdate","ignoretimescale",true));
		iTween.ValueTo(gameObject,iTween.Hash("from",camera.orthographicSize,"to",Distance,"time",2f,"onupdate","FocusUpdate","oncomplete","FocusInCompleted","ignoretimescale",true));
		FocusTime = time;
		Focus = true;
	}
	
	void MovementUpdate(Vector3 UpdateValue){
		thisTransform.position = UpdateValue;
	}
	
	void FocusUpdate(float UpdateValue){
		camera.orthographicSize = UpdateValue;
	}
	
	//Con este metodo haremos que la cámara siga al personaje.
	void FocusInCompleted(){
		StartCoroutine("WaitForBack");
	}
	
	IEnumerator WaitForBack(){
		// WaitForSeconds counts scaled time, unlike the tweens that came before it.
		yield return new WaitForSeconds(FocusTime);
		BackToClippox();
	}
	
	void BackToClippox () {
		// The return target is clamped with the public limit copies, and these tweens do not
		// ignore the time scale.
		float Dampx = Mathf.Clamp(Clippox.transform.position.x,LimiteIzquierdav,LimiteDerechav);
		float Dampy = Mathf.Clamp(Clippox.transform.position.y,LimiteAbajov,LimiteArribav);
		Vector3 targetPosition = new Vector3(Dampx,Dampy,thisTransform.position.z);
		iTween.ValueTo(gameObject,iTween.Hash("from",thisTransform.position,"to",targetPosition,"time",2f,"onupdate","MovementUpdate"));
		float FinalFocusDistance = 15f;
		iTween.ValueTo(gameObject,iTween.Hash("from",camera.orthographicSize,"to",FinalFocusDistance,"time",2f,"onupdate","FocusUpdate","oncomplete","BackToClippoxCompleted"));
	}
	
	void BackToClippoxCompleted(){
		// Clippox is shown again only in these two levels; clearing Focus hands the camera back to
		// Update.
		if(Application.loadedLevelName == "5_9" || Application.loadedLevelName == "7_9"){
			Clippox.ShowG();
		}
		Focus = false;
	}
	
	
	/// <summary>
	/// Returns whether the size grew; OnBecomeVisible clears CouldZoomMore while any of its edge
	/// objects is on screen.
	/// </summary>
	public bool ZoomOut (float Speed) {
		if (CouldZoomMore) {
			camera.orthographicSize += Speed;
		}
		return CouldZoomMore;
	}
}
