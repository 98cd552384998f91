using UnityEngine;

/// <summary>
/// State machine on scaled game time (Time.time), so its states stop while Time.timeScale is zero.
/// The subclass calls stateAction each frame from its own Update. ChangeState here has no guards.
/// </summary>
public class BaseAI : MonoBehaviour
{	
	/// <summary>
	/// A state: a method with no arguments, run once a frame while it is the current state.
	/// </summary>
	public delegate void StateFunc();
	/// <summary>
	/// The current state; null until the first ChangeState.
	/// </summary>
	public StateFunc stateAction;
	/// <summary>
	/// Time.time when the current state began.
	/// </summary>
	public float stateStartTime;
	/// <summary>
	/// Set by ChangeState and cleared by the first read of initialising.
	/// </summary>
	public bool initVar;
	/// <summary>
	/// Duration given to the current state, in seconds of scaled time.
	/// </summary>
	public float timer;  // duracion de la funcion
	string StateName = "Stop";
	
	float stateTime        // Tiempo que llevo en este estado
	{
	  get { return Time.time - stateStartTime; }
	}

	/// <summary>
	/// Reading this clears the flag, so only the first read after ChangeState returns true.
	/// </summary>
	public bool initialising 
	{
		get 
		{ 
			bool returnValue = initVar; 
			initVar = false; 
			return returnValue;
		}
	}
	
	/// <summary>
	/// Time spent in the current state over its timer: 0 on entry, 1 when the timer is used up
	/// and above 1 after that.
	/// </summary>
	public float TimeScale // lo uso para lerp
	{
		get
		{
		   // Fraction of the timer used; e.g. 0.2 s into a 0.4 s state gives 0.5.
		   return stateTime / timer;
		}
	}

	/// <summary>
	/// Enters newState at once with a timer of newtimer seconds: restarts the state clock and
	/// sets initialising. Always accepted, even to re-enter the current state.
	/// </summary>
	public void ChangeState(StateFunc newState, float newtimer) 
	{
	  stateStartTime = Time.time;
	  initVar = true;
	  timer = newtimer;
	  stateAction = newState;
	  StateName = stateAction.Method.Name;
	}
	
	
	void OnDrawGizmos()
	{	
   		TextGizmo.Draw(new Vector3(transform.position.x, transform.position.y+2, transform.position.z), "State_" + StateName);	
	}
}
