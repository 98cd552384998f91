/*
 * Firefly with its own timed state machine: ChangeState stores the state delegate, its duration
 * and an entry flag, and Update runs the current state only while the renderer is visible; Idle
 * tweens to a random waypoint, and Flying waits out the tween time before another one is picked.
 */
using System;
using UnityEngine;

public class Luciernaga : MonoBehaviour
{
	public	delegate void StateFunc();
	public	StateFunc stateAction;
	private	float stateStartTime;
	private	bool initVar = false;
	private	float timer;
	
	public	Transform[]	WayPoints;
	public	float VelocidadVuelo;
	
	private	Transform	thisTransform;
	private	Renderer	thisRenderer;
	
	
	//Controlamos estados
	public void ChangeState(StateFunc newState, float newtimer)
  	{
    	stateStartTime = Time.time;
    	initVar = true;
    	timer = newtimer;
    	stateAction = newState;
  	}
	
	//getTimeOfState
	private float stateTime {
    	get {
    	  return Time.time - stateStartTime;
    	}
  	}
	
	//Clear stateInit
	private bool initialising {
    	get {
			// Read-and-clear: true on the first read after ChangeState, false afterwards.
			bool tempInit = initVar;
			initVar = false;
			return tempInit;
		}
  	}
	
	//TimeOfState/TimerOfState
	private float TimeScale{
    	get {
      		// Fraction of the timer used so far, so 3 s into a 2 s timer gives 1.5; states move on
      		// once it passes 1.
      		return (stateTime)/(timer);
    	}
  	}
	
	
	// Use this for initialization
	void Start () {
		thisRenderer = renderer;
		thisTransform = transform;		
		ChangeState(Idle, VelocidadVuelo);
	}
	
	// Update is called once per frame
	void Update () {
		if(thisRenderer.isVisible){
			stateAction();
		}
	}
	
	
	//-----States---------
	
	public void Idle(){
		if(initialising){
			// Any index can be drawn, including the current target again; an empty WayPoints array
			// throws here.
			int Rand = UnityEngine.Random.Range(0, WayPoints.Length);
			
			FlyTo(WayPoints[Rand].position);
			ChangeState(Flying, VelocidadVuelo);
		}
	}
	
	private void FlyTo(Vector3 position){
		if(position.x > thisTransform.position.x){			
			thisTransform.eulerAngles = new Vector3(0,180,0);
		}else{
			thisTransform.eulerAngles = new Vector3(0,360,0);
		}
		iTween.MoveTo(this.gameObject, iTween.Hash("position", position, "time",VelocidadVuelo, "easetype", iTween.EaseType.easeInOutBack));
	}
	
	
	private void Flying(){
		
		// Idle acts on its first frame, so its 0.6 timer is never waited out.
		if(TimeScale > 1) ChangeState(Idle, 0.6f);
	}
}
