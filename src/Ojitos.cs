/*
 * Eyes in the dark: the cycle waits Frecuency, then spends 4 seconds in CheckPosition rolling
 * whether to play the fire animation, and waits again; no state runs until the Clippox transform
 * is found, and Update retries the search each frame.
 */
using System;
using UnityEngine;

public class Ojitos : BaseAI
{
	public	PackedSprite	Sprite;
	private	Transform	Clippox;
	private	Transform	thisTransform;
	private float ScreenWidth;
	private float ScreenHeight;
	public	float Frecuency;
	
	// Use this for initialization
	private void Start ()
	{
		thisTransform = transform;
		// Screen size is read only here, so a later resolution change is not seen.
		ScreenWidth = Screen.width;
		ScreenHeight = Screen.height;
		GameObject clip = GameObject.Find("Clippox");
		if(clip != null) Clippox = clip.GetComponent<Transform>();
		
		ChangeState(WaitAfterFire, Frecuency);
	}
	
	// Update is called once per frame
	private void Update ()
	{
		if(Clippox == null){
			GameObject clip = GameObject.Find("Clippox");
			if(clip != null) Clippox = clip.GetComponent<Transform>();
		}
		
		if(stateAction != null && Clippox != null){
			stateAction();
		}
		
		
	}
	
	//States---------------------
	
	private void CheckPosition(){
		
		// The player must sit in the middle fifth of the screen on both axes, and the eyes must
		// lie outside the 20 to 80 percent band on at least one axis.
		Vector3 CheckEyes = Camera.mainCamera.WorldToScreenPoint(thisTransform.position);
		Vector3 CheckPlayer = Camera.mainCamera.WorldToScreenPoint(Clippox.position);
		// Range over ints gives 0 to 9, so 5 comes up one time in ten on each frame this state
		// runs, and the same roll becomes the next wait.
		int rand = UnityEngine.Random.Range(0,10);
		
		if(
			CheckPlayer.x > this.ScreenWidth * 0.4f && CheckPlayer.x < this.ScreenWidth * 0.6f	//Estan en pantalla
		&& 
			CheckPlayer.y > this.ScreenHeight * 0.4f && CheckPlayer.y < this.ScreenHeight * 0.6f	//Estan en pantalla
		&&
			rand == 5	//10% de probabilidad por disparo
		&&
			(
				(
					(CheckEyes.x < this.ScreenWidth * 0.2f || CheckEyes.x > this.ScreenWidth * 0.8f)	//Los ojos no estan en pantalla
				)
				||
				(
					(CheckEyes.y < this.ScreenHeight * 0.2f || CheckEyes.y > this.ScreenHeight * 0.8f)	//Pero Los ojos no estan en pantalla
				)
			)
		)
		{
			
			if(renderer.isVisible){
				ChangeState(FireEyes, 2);
			}
			
		}
		
		if(TimeScale > 1){
			ChangeState(WaitAfterFire, rand);			
		}
		
		
		
		
	}
	
	
	
	private void FireEyes(){
		
		if(initialising){
			Sprite.PlayAnim(0);			
		}
		
		if(TimeScale > 1) ChangeState(WaitAfterFire,Frecuency);
	}
	
	private	void WaitAfterFire(){
		if(TimeScale > 1) ChangeState(CheckPosition, 4);
	}
		
}
