/*
 * Drives a boss as a state machine: Update runs the current state delegate each frame, and each
 * state does its setup while initialising and moves on through ChangeState once TimeScale exceeds
 * 1. The fight goes from Rugir's roar chain into Attack, which fires three-ball volleys and
 * randomly branches to CrazyAttack, Idle or another Attack. When the rope object calls Caer, the
 * boss drops to Ground and lies stunned; VolverArriba then restores it and GoUp lifts it back to
 * MyStartPosition before it roars again. Damage methods subtract from Vidas and enter Die at zero
 * or below, and OnGUI draws a life bar chosen from Vidas.
 */
using UnityEngine;
using System.Collections;

public class ArtranacaIA : Enemy
{
	public bool 			Inside;
	public bool 			fastAtack;
	public Transform 		Ground;
	public Transform 		Mouth;
	public GameObject		Ball;
	public GameObject 		currentBall;

	public Vector3			MyStartPosition;
	public GameObject 		ArtranaObjeto;
	public GameObject		InicialObjeto;
	public int				ContadorBolas;
	public int				Decision;
	public GameObject		Puerta;
	public ArtranaInstancer	Instancer;
	public GameObject		CuerdaGolpe;
	public CamaraSeguir		Camara;

	[HideInInspector]
	private bool Aturtida;
	[HideInInspector]
	private bool CaidaMostrada;
	[HideInInspector]
	private bool SubidaMostrada;

	private const float VolumenEfectos = 0.6f;
	private const float VolumenRugido  = 0.8f;
	
	//Sounds
	public AudioClip 		GoDownAudio;
	public AudioClip 		FireAudio1;
	public AudioClip 		FireAudio2;
	public AudioClip 		FireAudio3;
	public AudioClip 		HitAudio1;
	public AudioClip 		HitAudio2;
	public AudioClip 		HitAudio3;
	public AudioClip 		DieAudio;
	public AudioClip 		DieAudioHielo;
	public AudioClip 		Pulsador;
	public AudioClip 		AudioRugido;

	public Texture2D[] LifeBars;
	public int[] LifeThres;
	private Texture2D CurrentLifeTexture;

	// Use this for initialization
	private void Start () 
	{
		Startb();
		// Posición inicial del pivote de artrana
		MyStartPosition = thisTransform.position;

		// 65 life points: eight magic hits take 64, so a ninth brings it to -7 and kills it, while
		// each spear hit takes only 1.
		Vidas = 65;

		// An object named Clippox must exist when this starts, since its components are read
		// straight from the result.
		GameObject targetObj = GameObject.Find("Clippox");
		ClippoxS = (CharacterMaster)targetObj.GetComponent("CharacterMaster");
		Clippox = (Transform)targetObj.GetComponent("Transform");
		ContadorBolas = 0;
		Aturtida = false;
		StartCoroutine("Rotation");

		// These static event handlers are removed again in OnDisable.
		CharacterMaster.OnClippoxDie += OnClippoxDie;
		PauseManager.OnGamePause += OnGamePause;
		PauseManager.OnGameResume += OnGameResume;

		// On screens wider than 1800 pixels, each life bar is replaced by the Resources texture of
		// the same name in the HD folder, to suit the larger rect OnGUI draws at that width.
		if(Screen.width>1800)
		{
			for(int i=0; i<LifeBars.Length; i++)
			{
				LifeBars[i]=(Texture2D)Resources.Load("PreMenuHD/Barras/Artrana/"+LifeBars[i].name);
			}
		}
	}
	
	private void OnDisable()
	{
		CharacterMaster.OnClippoxDie -= OnClippoxDie;
		PauseManager.OnGamePause 	-= OnGamePause;
		PauseManager.OnGameResume 	-= OnGameResume;	
	}
	
	private void OnGamePause()
	{
		Sprite.PauseAnim();
	}
	
	private void OnGameResume()
	{
		Sprite.UnpauseAnim();
	}
	
	public override void Hielo()
	{
		if(initialising)
		{}
	}
	
	/// <summary>
	/// When the player dies the animation stops, and after 2 the boss switches to End, which takes
	/// no action.
	/// </summary>
	private void OnClippoxDie()
	{
		Sprite.StopAnim();
		ChangeState(End,2.0f);
	}
	
	private void End() 
	{
				
	}
	
	// Update is called once per frame
	private void Update () 
	{
		// Nothing runs while paused. Without a player reference the state is skipped and
		// BuscarClippox is called instead.
		if(!PauseManager.Pause && stateAction!=null)
		{
			StateName = stateAction.Method.Name;
			if(ClippoxS)
				stateAction();
			else
			{
				BuscarClippox();
			}
		}
	}

	public void PreGoDown()
	{
	}

	/// <summary>
	/// Lerps from its position on entry to Ground, recentring the camera on it every frame, then
	/// rises again with GoUp.
	/// </summary>
	public void GoDown()
	{
		Debug.Log("GODOWN");
		if(initialising)
		{
			startPos = thisTransform.position;
			endPos = Ground.position;
		}
		
		transform.position = Vector3.Lerp(startPos,endPos,TimeScale);
		Camara.CenterAtPoint(1,thisTransform.position,15);
		
		if(TimeScale>1)
		{
			ChangeState(GoUp,1);
		}
	}
	
	
	/// <summary>
	/// Each time Attack expires it fires a volley, but only if the player is more than 2 units
	/// below. It then rolls Random.Range(1,8), which gives 1 to 7: a 3 starts CrazyAttack (1 in 7),
	/// a 6 or 7 goes to Idle for 3 (2 in 7), and 1, 2, 4 or 5 repeat Attack after 2 (4 in 7).
	/// </summary>
	public override void Attack()
	{
		if(initialising)
		{
		}
		
		if(TimeScale>1 )
		{
			Sprite.PlayAnim(1);
			
			if(Clippox.position.y < thisTransform.position.y-2)
			{
				// Range(0,4) gives 0 to 3, so the first two clips each play one time in four and
				// the third clip plays half the time.
				int randomSonido = Random.Range(0,4);
				if(randomSonido==0)
					UPSound.PlayOneShot(FireAudio1,VolumenEfectos);
				else if(randomSonido==1)
					UPSound.PlayOneShot(FireAudio2,VolumenEfectos);
				else
					UPSound.PlayOneShot(FireAudio3,VolumenEfectos);
				
				// Three balls are aimed at the player: one at Mouth, one 3 units right and tilted
				// 10 degrees about x, and one 3 units left and tilted -10 degrees.
				currentBall = Instantiate(Ball) as GameObject;
				currentBall.transform.position = Mouth.position;
				currentBall.transform.LookAt(Clippox);
				Quaternion rotationVector = Quaternion.identity;
				
				GameObject currentBall2 = Instantiate(Ball) as GameObject;
				currentBall2.transform.position = new Vector3(Mouth.position.x + 3 , Mouth.position.y, Mouth.position.z);
				currentBall2.transform.LookAt(Clippox);
				rotationVector.eulerAngles = new Vector3 (10, 0, 0);
				currentBall2.transform.rotation = currentBall2.transform.rotation * rotationVector;
				
				
				GameObject currentBall3 = Instantiate(Ball) as GameObject;
				currentBall3.transform.position = new Vector3(Mouth.position.x - 3 , Mouth.position.y, Mouth.position.z);
				currentBall3.transform.LookAt(Clippox);
				rotationVector.eulerAngles = new Vector3 (-10, 0, 0);
				currentBall3.transform.rotation = currentBall3.transform.rotation * rotationVector;
				
				
				// Every ball gets 90 when the player is to the left, and 270 otherwise.
				if (Clippox.position.x < thisTransform.position.x)
				{
					currentBall.SendMessage ("SetRotation" , 90);
					currentBall2.SendMessage ("SetRotation" , 90);
					currentBall3.SendMessage ("SetRotation" , 90);
				}
				else
				{
					currentBall.SendMessage ("SetRotation" , 270);
					currentBall2.SendMessage ("SetRotation" , 270);
					currentBall3.SendMessage ("SetRotation" , 270);
				}
			}
	
			int decision = Random.Range(1,8);
			if (decision == 3)
			{
				// Reset here so that CrazyAttack counts its volleys from zero.
				ContadorBolas = 0;
				ChangeState(CrazyAttack, 1.3f);
			}
			else if (decision >= 6)
				ChangeState(Idle, 3.0f);
			else
				ChangeState(Attack, 2.0f);
		}
	}
	/// <summary>
	/// Repeats the Attack volley every 1.3. ContadorBolas goes 1, 2, 3, 4 whether or not a volley
	/// fired, and on reaching 4 the boss returns to Attack with a duration of 10.
	/// </summary>
	public void CrazyAttack()
	{
		if(initialising)
		{
			Sprite.PlayAnim(1);
		}
		if(TimeScale>1)
		{
			if(Clippox.position.y < thisTransform.position.y-2)
			{
				int randomSonido = Random.Range(0,4);
				if(randomSonido==0)
					UPSound.PlayOneShot(FireAudio1,VolumenEfectos);
				else if(randomSonido==1)
					UPSound.PlayOneShot(FireAudio2,VolumenEfectos);
				else
					UPSound.PlayOneShot(FireAudio3,VolumenEfectos);

				
				currentBall = Instantiate(Ball) as GameObject;
				currentBall.transform.position = Mouth.position;
				currentBall.transform.LookAt(Clippox);
				Quaternion rotationVector = Quaternion.identity;
				
				GameObject currentBall2 = Instantiate(Ball) as GameObject;
				currentBall2.transform.position = new Vector3(Mouth.position.x + 3 , Mouth.position.y, Mouth.position.z);
				currentBall2.transform.LookAt(Clippox);
				rotationVector.eulerAngles = new Vector3 (10, 0, 0);
				currentBall2.transform.rotation = currentBall2.transform.rotation * rotationVector;
				
				
				GameObject currentBall3 = Instantiate(Ball) as GameObject;
				currentBall3.transform.position = new Vector3(Mouth.position.x - 3 , Mouth.position.y, Mouth.position.z);
				currentBall3.transform.LookAt(Clippox);
				rotationVector.eulerAngles = new Vector3 (-10, 0, 0);
				currentBall3.transform.rotation = currentBall3.transform.rotation * rotationVector;
				
				
				if (Clippox.position.x < thisTransform.position.x)
				{
					currentBall.SendMessage ("SetRotation" , 90);
					currentBall2.SendMessage ("SetRotation" , 90);
					currentBall3.SendMessage ("SetRotation" , 90);
				}
				else
				{
					currentBall.SendMessage ("SetRotation" , 270);
					currentBall2.SendMessage ("SetRotation" , 270);
					currentBall3.SendMessage ("SetRotation" , 270);
				}
			}
			
			ContadorBolas ++;
			if (ContadorBolas >= 4)
				ChangeState(Attack, 10.0f);
			else
				ChangeState(CrazyAttack, 1.3f);
		}
	}
	/// <summary>
	/// Lerps back to MyStartPosition, then calls Instancer.CrearArtranas, shows camera point 2 on
	/// the first rise only, and starts the roar chain.
	/// </summary>
	public void GoUp()
	{
		if(initialising)
		{
			startPos = thisTransform.position;
			endPos = MyStartPosition;

			Sprite.PlayAnim(7);
		}
		
		thisTransform.position = Vector3.Lerp(startPos,endPos,TimeScale);
		
		if(TimeScale>1)
		{
			Sprite.StopAnim();
			Instancer.CrearArtranas();
			
			if(!SubidaMostrada)
			{
				Camara.CenterAtPoint(2,thisTransform.position,15f);
				SubidaMostrada = true;
			}

			ChangeState(RugidoPrePre, 0.8f);
		}
	}

	/// <summary>
	/// Plays animation 4, then returns to Attack.
	/// </summary>
	public override void Idle()
	{
		if(initialising)
		{
			Sprite.PlayAnim(4);
		}
		
		if(TimeScale>1)
		{
			ChangeState(Attack,.2f);
		}
	}
	
	public void EnterRangue()
	{
		if(initialising)
		{
			Sprite.PlayAnim(0);
		}
		
		if(TimeScale>1)
		{
			ChangeState(Attack, .2f);
		}
		
	}

	/// <summary>
	/// Contact hurts the player unless the boss is stunned on the ground. It passes 23 when the
	/// player is to the left and 24 otherwise.
	/// </summary>
	void OnTriggerEnter(Collider hit)
	{
		if(hit.transform.tag=="Clippox" && stateAction!=AturdidaSuelo)
		{			
			if(hit.transform.position.x < thisTransform.position.x)
				ClippoxS.RecibirGolpeLanzar(23);
			else
				ClippoxS.RecibirGolpeLanzar(24);
			
			audio.PlayOneShot(HitAudio1,0.1f);
		}
				
	}
	
	/// <summary>
	/// A magic hit takes 8 life. It is ignored once the boss is in Die.
	/// </summary>
	public void GolpeMagico()
	{
		if(stateAction!=Die)
		{
			Sprite.PlayAnim(3);
			
			// Range(1,4) yields 1 to 3, so any of the three hit sounds can play.
			int h = Random.Range(1,4);
			
			if (h == 1)
				audio.PlayOneShot(HitAudio1);
			else if (h == 2)
				audio.PlayOneShot(HitAudio2);
			else if (h == 3)
				audio.PlayOneShot(HitAudio3);
			
			
			Vidas-= 8;
			
			if(Vidas<=0)
			{
				ChangeState(Die,1);
			}
		}
	}
	
	/// <summary>
	/// A spear hit takes 1 life.
	/// </summary>
	public void Lanzazo()
	{
		if(stateAction!=Die)
		{
			Sprite.PlayAnim(6);
			
			int h = Random.Range(1,4);
			
			if (h == 1)
				audio.PlayOneShot(HitAudio1);
			else if (h == 2)
				audio.PlayOneShot(HitAudio2);
			else if (h == 3)
				audio.PlayOneShot(HitAudio3);
			
			
			Vidas--;
			
			if(Vidas<=0)
			{
				ChangeState(Die,1);
			}
		}
	}
	
	/// <summary>
	/// Plays the hit animation and sound without taking any life, then goes to Die if Vidas is zero
	/// or below, or to Idle for 2 otherwise.
	/// </summary>
	public override void EstadoLanzazo()
	{
		Sprite.PlayAnim(6);
		
		int h = Random.Range(1,4);
		
		if (h == 1)
			audio.PlayOneShot(HitAudio1);
		else if (h == 2)
			audio.PlayOneShot(HitAudio2);
		else if (h == 3)
			audio.PlayOneShot(HitAudio3);
		
		if(Vidas<=0)
		{
			ChangeState(Die,1);
		}
		else
		{
			ChangeState(Idle,2f);
		}
	}
	
	/// <summary>
	/// Takes 4 life. At zero or below the boss passes through RayStunned for 2 before Die; above
	/// zero the current state carries on.
	/// </summary>
	public void Rayo()
	{
		Vidas-=4;
		if(Vidas<=0)
		{
			ChangeState(RayStunned,2);
		}
	}
	
	public override void RayStunned()
	{
		if(TimeScale>1)
		{
			ChangeState(Die,1);
		}
	}
	
	/// <summary>
	/// On entry it plays the death clip (the ice variant when Congelado) plus Pulsador, and
	/// destroys Puerta and InicialObjeto. ArtranaObjeto is destroyed once TimeScale passes 1.
	/// </summary>
	public override void Die()
	{
		if(initialising)
		{
			Sprite.PlayAnim(2);
			
			if(Congelado)
			{
				UPSound.PlayOneShot(DieAudioHielo,VolumenEfectos);
			}
			else
				UPSound.PlayOneShot(DieAudio,VolumenEfectos);
			UPSound.PlayOneShot(Pulsador,1);
			
			Destroy(Puerta);

			Destroy (InicialObjeto);
			
		}
		if(TimeScale>1)
		{
			Destroy (ArtranaObjeto);
		}
	}
	
	/// <summary>
	/// Every 0.5 seconds, unless frozen, the boss turns to face the player: y is 0 when the player
	/// is to the left and 180 otherwise. The coroutine restarts itself by name, so it keeps
	/// repeating.
	/// </summary>
	private IEnumerator Rotation()
	{
		yield return new WaitForSeconds (.5f);
		
		if(!Congelado)
		{
			if (Clippox.position.x < thisTransform.position.x)
			{
				thisTransform.eulerAngles = new Vector3(0,0,0);
			}
			else
			{
				thisTransform.eulerAngles = new Vector3(0,180,0);
			}
		}
		StartCoroutine("Rotation");
	}
	
	public void ActivateFastAtack()
	{
		fastAtack = true;
	}
	
	/// <summary>
	/// Called by the rope. It hides the rope so it cannot be hit while the boss is down.
	/// </summary>
	public void Caer()
	{
		CuerdaGolpe.active = false;
		ChangeState(EstadoCaerAturdida, 0.2f);
	}
	
	/// <summary>
	/// Falls from its current position to Ground, setting Aturtida and hiding InicialObjeto on
	/// entry.
	/// </summary>
	private void EstadoCaerAturdida()
	{
		if(initialising)
		{
			Aturtida = true;
			InicialObjeto.active = false;
			startPos = thisTransform.position;
			endPos = Ground.position;
	
			Sprite.PlayAnim(3);
			
		}
		
		transform.position = Vector3.Lerp(startPos,endPos,TimeScale);		
		
		if(TimeScale>1)
		{
			ChangeState(GolpetazoSuelo, 0.166f);
			
		}
	}
	
	private void GolpetazoSuelo()
	{
		if(initialising)
		{
			Sprite.PlayAnim(5);

			if(!Congelado)
			{
				UPSound.PlayOneShot(GoDownAudio,VolumenEfectos);
			}
			// The camera shows the fall only the first time.
			if(!CaidaMostrada)
			{
				Camara.CenterAtPoint(3,thisTransform.position,15f);
				CaidaMostrada = true;
			}

			
		}
		
		if(TimeScale>1)
		{
			
			// Stays stunned on the ground for 12, and during this time contact does not hurt the
			// player.
			ChangeState(AturdidaSuelo, 12);
		}
		
	}
	
	private void AturdidaSuelo()
	{
		if(initialising)
		{
			Sprite.PlayAnim(8);

			if(!Congelado)
			{
				audio.Play ();
			}
			
		}
		
		// Keeps animation 8 looping by restarting it whenever it stops.
		if(!Sprite.Animating)
			Sprite.PlayAnim(8);
		
		if(TimeScale>1)
		{
			audio.Stop ();

			VolverArriba();
		}
	}
	
	/// <summary>
	/// Undoes the entry of EstadoCaerAturdida by showing InicialObjeto and the rope again, then
	/// lifts the boss after 0.5.
	/// </summary>
	private void VolverArriba()
	{
		InicialObjeto.active = true;
		CuerdaGolpe.active = true;
		Aturtida = false;
		ChangeState(GoUp, 0.5f);
	}
	
	/// <summary>
	/// Starts the roar chain: RugidoPrePre (3), then RugidoPre (0.166), then Rugido (1.8), which
	/// then moves to Attack.
	/// </summary>
	public void Rugir()
	{
		ChangeState(RugidoPrePre, 3);
	}
	private void RugidoPrePre()
	{

		if(TimeScale>1)
		{
			ChangeState(RugidoPre, .166f);
		}
	}
	
	private void RugidoPre()
	{
		if(initialising)
		{
			Sprite.PlayAnim(9);
		}
		
		if(TimeScale>1)
		{
			ChangeState(Rugido, 1.8f);
		}
	}
	
	private void Rugido()
	{
		if(initialising)
		{
			UPSound.PlayOneShot(AudioRugido, VolumenRugido);
			Sprite.PlayAnim(10);
	        // Shakes the camera by 0.5 on x and y for 2 seconds.
	        iTween.ShakePosition(Camara.gameObject, new Vector3 (0.5f, 0.5f, 0), 2);
		}
		
		if(TimeScale>1)
		{
			ChangeState(Attack, 2);
		}
	}

	// GUI
	void OnGUI()
	{
		// i stops at the first threshold above Vidas, or at the last index. With thresholds 20,
		// 40, 60 and 65 life, i reaches 2 through the cap; with 30 life it stops at 1. LifeBars
		// therefore needs at least as many entries as LifeThres.
		if(!ClippoxS.HideGUI)
		{
			int i=0;
			while(i<LifeThres.Length-1 && Vidas >= LifeThres[i])
			{	i++; }
			CurrentLifeTexture = LifeBars[i];
			
			
			// Three size tiers: wider than 1800 pixels, wider than 480, and the rest at half the
			// middle size.
			if(Screen.width>1800)
			{
				GUI.DrawTexture(new Rect(Screen.width-460f,10,446f,124f),CurrentLifeTexture);
			}
			else if(Screen.width>480)
			{
				GUI.DrawTexture(new Rect(Screen.width-230f,5,223f,62f),CurrentLifeTexture);
			}
			else
			{
				GUI.DrawTexture(new Rect(Screen.width-115f,2.5f,111.5f,31f),CurrentLifeTexture);
			}
		}
	}
	
}
