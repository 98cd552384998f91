/*
 * Ramps the global AudioListener volume with a small state machine: FADEIN picks either the FadeIn
 * ramp or a muted idle state from a per-user PlayerPrefs value, and Update runs the current state
 * every frame.
 */
using UnityEngine;

public class BSOPlayer : BaseAIRealTime
{
	// Use this for initialization
	private void Start ()
	{			
	}
	
	public	void	FADEIN(){
		// Any stored SoundOn value other than 1 starts the ramp, unless the listener is already at
		// full volume; a stored 1 mutes the listener instead.
		if(PlayerPrefs.GetInt(GameSaveSystem.GetCurrentUser()+"SoundOn") != 1){
			if(AudioListener.volume != 1)
				ChangeState(FadeIn, 5);	
		}else{
			AudioListener.volume = 0.0f;
			ChangeState(nullState, 1.0f);	
		}
	}
	
	public	void	CancelFadeIn(){
		ChangeState(nullState, 1.0f);
	}
	
	private	void	FadeIn(){
		
		if(initialising){			
			AudioListener.volume = 0f;
		}
				
		AudioListener.volume = TimeScale;
		
		if(TimeScale > 1){
			AudioListener.volume = 1f;
			ChangeState(nullState,1);	
		}
	}
	
	private	void	nullState(){}
	
	// Update is called once per frame
	private void Update ()
	{		
		if(stateAction != null){
			stateAction();	
		}
		
	}
}
