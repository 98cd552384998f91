/*
 * A boss enemy driven by a per-frame state machine: Update invokes the current stateAction
 * delegate, and each state method does its entry work while initialising is set, then hands over
 * through ChangeState once TimeScale passes 1 or a position limit is reached. EntrarTrigger starts
 * an entrance sequence that ends in patrols between LimiteIzquierda and LimiteDerecha, melee
 * attacks and retreats. Damage arrives through Lanzazo (one life) and RecibirRayo (five lives),
 * and each is ignored while the boss is in certain guarded or busy states. Falling life thresholds
 * move Fase from 0 to 1 to 2, which triggers minion summons and ball volleys and, in phase 2, ray
 * volleys; OnGUI draws a life bar picked from LifeThres.
 */
using UnityEngine;
using System;

public class GaspaJefe : Enemy
{
	
	/// <summary>
	/// Horizontal arena bounds: leftward walking stops DistanciaAtaque short of LimiteIzquierda,
	/// and retreats stop at LimiteDerecha.
	/// </summary>
	public Transform LimiteIzquierda;
	public Transform LimiteDerecha;
	/// <summary>
	/// Compared against transform.x minus the player's x, a signed difference, so a player standing
	/// to the boss's right also gives a value below this range.
	/// </summary>
	public float DistanciaAtaque = 5;
	/// <summary>
	/// Scaled per state: 1.5 for the entrance and fast retreats, 0.3 for strolls, 0.2 for the slow
	/// back-off after attacks.
	/// </summary>
	public float Velocidad = 4;
	
	/// <summary>
	/// Melee hits landed in a row; when it reaches NumeroDeAtaques, Attack reseeds it to a random 0
	/// to 2, so with 3 attacks and a seed of 2 the next streak is a single hit.
	/// </summary>
	int ContadorAtaques;
	public int NumeroDeAtaques = 3;
	/// <summary>
	/// Lanzazo hits taken; the third one forces a guard or retreat and resets the count.
	/// </summary>
	int ContadorAtaquesRecibidos;
	
	/// <summary>
	/// Vidas starts as the sum of the three, e.g. 10+8+6 = 24; a Lanzazo hit that finds Vidas below
	/// 14 moves to Fase 1, and one that finds it below 6 moves to Fase 2.
	/// </summary>
	public int VidasFase1;
	public int VidasFase2;
	public int VidasFase3;
	const float Volumen=1;
	public GameObject Gaspa1;
	public GameObject Gaspa2;
	/// <summary>
	/// Set to 2 when the minions are summoned and lowered by GaspaMuerta; LlamarGaspas waits for it
	/// to reach 0.
	/// </summary>
	int GaspasVivas;
	
	public GameObject Bola;
	public int NumeroDeBolas = 6;
	/// <summary>
	/// Balls left in the current volley; restored to NumeroDeBolas when the volley ends.
	/// </summary>
	int NumeroDeBolasTemp;
	
	public GameObject Rayo;
	public int NumeroDeRayos = 6;
	/// <summary>
	/// Rays left in the current volley; restored to NumeroDeRayos when the volley ends.
	/// </summary>
	int NumeroDeRayosTemp;
	public float FrecuenciaEntreRayos = 2;
	
	public GameObject ParticulasDestruccion;
	public GameObject Maderitas;
	
	public ControladorManaGaspaJefa[] Manas;
	
	CamaraSeguir _camera;
	public float FocusTime;
	public float FocusDistance;
	public Transform FocusPoint;
	
	public AudioClip AtaqueNormal;
	public AudioClip AtaqueSuelo;
	public AudioClip Carga;
	public AudioClip Lanzar;
	public AudioClip Llamada;
	public AudioClip Rugido;
	public AudioClip Golpe;
	public AudioClip Maderas;
	public AudioClip Muerte;
	
	// Lifebars
	public Texture2D[] LifeBars;
	/// <summary>
	/// OnGUI draws LifeBars[i] for the first i whose threshold exceeds Vidas, so LifeBars needs at
	/// least as many entries as LifeThres.
	/// </summary>
	public int[] LifeThres;
	
	private Texture2D CurrentLifeTexture;
	private bool ShowLifeBar;
	/// <summary>
	/// 0 until the first threshold, then 1, then 2; phase 1 unlocks AlejarseBolazo, phase 2 unlocks
	/// RayosPre.
	/// </summary>
	int Fase;
		
	void Start () {
		Startb();
		
		// An object named Clippox must exist when Start runs, since its transform and
		// CharacterMaster are used by nearly every state.
		GameObject clip = GameObject.Find("Clippox");
		ClippoxS = clip.GetComponent<CharacterMaster>();
		Clippox = clip.transform;
		
		Vidas = VidasFase1+VidasFase2+VidasFase3;
		// Each minion receives this GameObject through SetBoss before it is ever summoned.
		Gaspa1.SendMessage("SetBoss",gameObject);
		Gaspa2.SendMessage("SetBoss",gameObject);
		
		NumeroDeBolasTemp = NumeroDeBolas;
		NumeroDeRayosTemp = NumeroDeRayos;
		
		// On wide screens each bar is replaced by the texture of the same name under the HD
		// resources path, so the HD copies must keep the inspector textures' names.
		if(Screen.width>1800)
		{
			for(int i=0;i<LifeBars.Length;i++)
			{
				LifeBars[i] = (Texture2D)Resources.Load("PreMenuHD/Barras/Gaspa/"+ (LifeBars[i].name));
			}
		}
	}
	
	void Update ()
	{
		// Antes de updatear comprueba que la función se haya asignado, hay veces que el update se ejecuta antes que el Start()
		if(stateAction != null)
		{
			stateAction.Invoke();
			// StateName mirrors the name of the delegate that just ran.
			StateName = stateAction.Method.Name;
		}
	}
	
	public void EntrarTrigger()
	{
		// Public start of the entrance: EsperarCameraFocus, Entrada, Entrada2 and Entrada3 run in
		// turn, then PasearIzquierda.
		ChangeState(EsperarCameraFocus, 2);	

	}
	
	void EsperarCameraFocus()
	{
		if (TimeScale > 1)
		{
			ChangeState (Entrada, 0.45f);
		}
	}
					
	void Entrada ()
	{
		if(initialising)
		{
			UPSound.PlayOneShot(Maderas, 0.6f);
			Sprite.PlayAnim(1);
			GameObject music = GameObject.Find("SoundStart");
			if(music)
			{
				music.SendMessage("StartAudioOnEvent");
			}
		}
		// Walks left at 1.5 × Velocidad every frame until the timer expires; Entrada2 keeps the
		// same walk going.
		transform.Translate(Vector3.right *-1.5f * Velocidad * Time.deltaTime);

		if (TimeScale > 1)
		{
			// Breaks the wooden barrier once, on the frame Entrada hands over to Entrada2.
			RomperMaderas();
			ChangeState (Entrada2, 1f);
		}
		

	}
	
	void Entrada2 ()
	{
		transform.Translate(Vector3.right *-1.5f*Velocidad * Time.deltaTime);

		if (TimeScale > 1)
		{

			ChangeState (Entrada3, 2.5f);
		}

	}
	
	void Entrada3 ()
	{
		if(initialising)
		{
			Sprite.PlayAnim(11);
			UPSound.PlayOneShot(Llamada,Volumen);
			
			iTween.ShakePosition(Camera.mainCamera.gameObject,new Vector3(0.5f,0.5f,0),2);
			
			// OnGUI draws no life bar until this point.
			ShowLifeBar=true;
		}

		if (TimeScale > 1)
		{
		
			ChangeState(PasearIzquierda, 4);
		}

	}
	
	
	void RomperMaderas()
	{
		Instantiate(ParticulasDestruccion);
		Destroy(Maderitas);
	}
	public override void Die()
	{
		if(initialising)
		{
			iTween.ShakePosition(Camera.main.gameObject,new Vector3(2,2,0),2);
			transform.position = new Vector3(transform.position.x,transform.position.y,transform.position.z-5);
			Sprite.PlayAnim(13);
			UPSound.PlayOneShot(Muerte);
		}
		if(TimeScale > 1)
		{
			// The parent's name is saved as Taken first, because destroying the parent also
			// removes this object.
			GameSaveSystem.SaveObjectState(thisTransform.parent.name, SaveObject.States.Taken);
			Destroy(transform.parent.gameObject);
		}
	}

	
	
	public override void Attack ()
	{
		if(initialising)
		{
			// Only on entry: a player still in range takes one hit, otherwise the boss backs off
			// for a whole number of seconds from 3 to 5.
			if(transform.position.x -Clippox.position.x<DistanciaAtaque)
			{
				Sprite.PlayAnim(6);
				UPSound.PlayOneShot(AtaqueNormal);
				ClippoxS.RecibirGolpe(1);
				ContadorAtaques++;
			}
			else
			{
				float timeTowait = UnityEngine.Random.Range(3,6);
				ChangeState(RecularPostAtaques,timeTowait);
			}
		}
		// Idle is queued first, and the later ChangeState replaces it once the streak reaches
		// NumeroDeAtaques.
		if(TimeScale > 1)
		{
			ChangeState(Idle, 1);
			if(ContadorAtaques>=NumeroDeAtaques)
			{
				float timeTowait = UnityEngine.Random.Range(3,6);
				ContadorAtaques = UnityEngine.Random.Range(0,3);
				ChangeState(RecularPostAtaques, timeTowait);
			}
		}
	}
	
	void RecularPostAtaques()
	{
		if(initialising)
		{
			Sprite.PlayAnim(12);
		}
		
		transform.Translate(Vector3.right *Velocidad*0.2f * Time.deltaTime);
		// Ends on the timer or at the right bound; a player still in range while the boss is
		// within 6 of LimiteDerecha gets a ground slam, otherwise Idle.
		if(TimeScale > 1 || transform.position.x>=LimiteDerecha.position.x)
		{
			print("LA DISTANCIA ES: " + ( transform.position.x-Clippox.position.x));
			
			if(transform.position.x -Clippox.position.x<DistanciaAtaque && transform.position.x>=LimiteDerecha.position.x-6)
			{
				ChangeState(PreGolpeEnSueloA, 1);
			}
			else
			{
				ChangeState(Idle, 1);	
			}
		}	
	}
	
	void PreGolpeEnSueloA()
	{
		if(initialising)
		{
			Sprite.PlayAnim(4);
			UPSound.PlayOneShot(AtaqueSuelo);
		}
		if(TimeScale > 1)
		{
			ChangeState(GolpeEnSueloA, 0.4f);
		}
	}
	void GolpeEnSueloA()
	{
		if(initialising)
		{
			// The slam reaches one unit further than the melee range and throws the player through
			// GaspaLanzar instead of dealing damage.
			if(transform.position.x -Clippox.position.x<DistanciaAtaque+1)
			{
			ClippoxS.GaspaLanzar();
			}
		}
		if(TimeScale > 1)
		{
			ChangeState(Idle, 3);
			// In phase 2 one roll in three (Range 0 to 2 equals 2) replaces Idle with a ray
			// volley.
			if(Fase==2)
			{
				int ir = UnityEngine.Random.Range(0,3);
				if(ir==2)
				{
					ChangeState(RayosPre, 0.5f);
				}
			}
				
		}
	}
	
	public override void Idle ()
	{
		
		
		// Si se acerca a Clippox y se ve un poco más
		if(initialising)
		{
			// Idle decides only on its first frame: a player within DistanciaAtaque and less than
			// 3 units above is attacked, and every other case leads to PreAcercar.
			if(transform.position.x -Clippox.position.x<DistanciaAtaque)
			{
				if (Clippox.position.y<transform.position.y + 3)
				{
					if(transform.position.x -Clippox.position.x<DistanciaAtaque)
					{
						if (Clippox.position.y<transform.position.y + 3)
						{
							ChangeState(Attack, 0.5f);
						}
					}
					else
					{
					int ir = UnityEngine.Random.Range(0,3);
					if(Fase==2 && ir==2)
					{
						ChangeState(RayosPre, 0.5f);
					}
					else if(Fase==1)
					{
						if(Clippox.position.y<transform.position.y + 6)
						{
						ChangeState(AlejarseBolazo, 1f);
						}
						else
						{
						ChangeState(RecularRapido, 2);	
						}
					}					
					else
					{
					ChangeState(RecularRapido, 2);	
					}
					}
					
				}
				else
				{
					ChangeState(PreAcercar, 0.1f);
				}
			}
			else
			{
				ChangeState(PreAcercar, 0.1f);
			}
		}

	}
	void PreAcercar ()
	{
		if(initialising)
			Sprite.PlayAnim(0);

		if(TimeScale > 1)
		{
			ChangeState(Acercar, 2);
		}

	}
	void Acercar ()
	{
		if(initialising)
			Sprite.PlayAnim(1);
		
		// Advances left until DistanciaAtaque from LimiteIzquierda, attacking if the player comes
		// in range on the way, and roars at the limit.
		if(transform.position.x > LimiteIzquierda.position.x + DistanciaAtaque)
		{
			transform.Translate(Vector3.right *-1* Velocidad * Time.deltaTime);
			if(transform.position.x -Clippox.position.x<DistanciaAtaque)
			{
				if (Clippox.position.y<transform.position.y + 3)
				{
					ChangeState(Attack, 0.5f);
				}
			}
		}
		else
		{
			ChangeState(Rugir, 1);
		}
	}
	
	void Rugir ()
	{
		if(initialising)
		{
			Sprite.StopAnim();
			// The roar animation and sound play only when the player is less than 15 units above.
			if(Clippox.position.y - transform.position.y <15)
			{
				Sprite.PlayAnim(5);
				UPSound.PlayOneShot(Rugido);
			}
		}
		if(TimeScale > 1)
		{
			float timeToWait = UnityEngine.Random.Range(1,3);
			ChangeState(Esperar, timeToWait);
		}
	}
	
	void Esperar ()
	{
		if(TimeScale > 1)
		{
			// Runs only on the frame the wait expires, so this moves the boss a single frame's
			// step.
			transform.Translate(Vector3.right *Velocidad*1.5f* Time.deltaTime);

			// Integer Range, so waits are 1 to 5 whole seconds; Dir is a coin flip, and a left
			// stroll needs more than DistanciaAtaque+5 of room past LimiteIzquierda.
			float timeToWait = UnityEngine.Random.Range(1,6);
			int Dir = UnityEngine.Random.Range(0,2);
			if(Dir==1)
			{
				if(transform.position.x > LimiteIzquierda.position.x + DistanciaAtaque + 5)
				{
					ChangeState(PasearIzquierda, timeToWait);
				}
				else
				{

					int aqui = UnityEngine.Random.Range(0,3);
					if(aqui==0)
					{
						ChangeState(PasearDerecha, timeToWait);
					}
					else if(Clippox.position.y<transform.position.y + 6 && Fase==1)
					{
						ChangeState(AlejarseBolazo, 1f);
					}
					else
					{
						ChangeState(RecularRapido, timeToWait);
					}
				}
			}
			else
			{
				int aqui = UnityEngine.Random.Range(0,3);
				if(aqui==0)
				{
					ChangeState(PasearDerecha, timeToWait);
				}
				else if(Clippox.position.y<transform.position.y + 6 && Fase==1)
				{
					ChangeState(AlejarseBolazo, 1f);
				}
				else
				{
					ChangeState(RecularRapido, timeToWait);
				}

			}
		}
	}
	
	void PasearDerecha ()
	{
		if(initialising)
		{	Sprite.PlayAnim(12);
		}
		
		transform.Translate(Vector3.right *Velocidad*0.3f* Time.deltaTime);
		// A player inside the arena and not 3 or more above cuts the stroll short with Idle.
		if(Clippox.position.x > LimiteIzquierda.position.x)
		{
			if (Clippox.position.y<transform.position.y + 3)
			{
				ChangeState(Idle, 2);
			}
		}
		
		// The stroll ends on the timer or at the right bound, with a roar.
		if(TimeScale > 1 || transform.position.x>=LimiteDerecha.position.x)
		{
			ChangeState(Rugir, 1.5f);		
		}
	}
	
	void PasearIzquierda ()
	{
		if(initialising)
			Sprite.PlayAnim(1);
		
		transform.Translate(Vector3.right *Velocidad*0.3f* Time.deltaTime * -1);
		if(Clippox.position.x > LimiteIzquierda.position.x)
		{
			if (Clippox.position.y<transform.position.y + 3)
			{
				ChangeState(Idle, 2);
			}
		}
		
		// Fin del paseo
		if(TimeScale > 1 || transform.position.x<=LimiteIzquierda.position.x + DistanciaAtaque)
		{
			ChangeState(Rugir, 1.5f);
		}
		
	}
	
	

	
	
	
	public void Lanzazo ()
	{
		// Cambiar de estado cuando Gaspa es golpeable
		if(Clippox.position.y<transform.position.y+5 
		&& stateAction!=Cubrirse
		&& stateAction!=RecularRapido
		&& stateAction!= LlamarGaspas
		&& stateAction!=RetrocederYLlamar
		&& stateAction!=GritoLlamadaGaspas
		&& stateAction!= GolpeEnSuelo
		&& stateAction!= GolpeEnSueloA
		&& stateAction!= GolpeEnSueloLanzar
		&& stateAction!= RetrocederYLanzar
		&& stateAction!=PreLanzarBolaUnica
		&& stateAction!= PreGolpeEnSuelo
		&& stateAction!= PreGolpeEnSueloA
		&& stateAction!= PreGolpeEnSueloLanzar)
		{
			// Roll 0 to 9: 8 or 9 (20%) answers with a slam and costs no life, while the rest go
			// to the stagger state, which takes the life.
			UPSound.PlayOneShot(Golpe);
			int aqui = UnityEngine.Random.Range(0,10);
			if(aqui>7)
			{
				ChangeState(PreGolpeEnSueloA,0.6f);
			}
			else
			{
				ChangeState(EstadoLanzazoReculandoPostAtaques, 0.1f);
			}
			
			// A phase change replaces the reaction chosen above with AlejarseMidFase.
			if(Vidas<VidasFase2+VidasFase3 && Fase==0)
			{
				Fase = 1;
				ChangeState(AlejarseMidFase,2);
			}
			else if(Vidas<VidasFase3 && Fase==1)
			{
				Fase = 2;
				ChangeState(AlejarseMidFase,2);
			}
			
			// Checked after the phase change so that death replaces any pending state. Vidas is
			// only lowered later in EstadoLanzazoReculandoPostAtaques, so this hit counts here: it
			// kills a boss on its last life.
			if(Vidas<=1)
			{
				ChangeState(Die,1);	
			}
		}

	}

	void EstadoLanzazoReculandoPostAtaques ()
	{
		if(initialising)
		{
			Sprite.PlayAnim(2);
			// Lives are lost on entry, once per stagger; the third stagger (count above 2) adds a
			// 1-in-5 guard of 0.6 to 0.9 s (Range 6 to 9 × 0.1), or else a retreat.
			ContadorAtaquesRecibidos++;
			Vidas--;
		}
		
		if(TimeScale > 1)
		{
			ChangeState(EstadoLanzazoReculandoPostAtaques2, 0.8f);
			if(ContadorAtaquesRecibidos>2)
			{
				ContadorAtaquesRecibidos=0;
				int parad = UnityEngine.Random.Range(0,5);
				if(parad==0)
				{
				
					float esperar = UnityEngine.Random.Range(6,10);
					esperar*=0.1f;
					ChangeState( Cubrirse, esperar);
				}
				else
				{
					float timeToWait = UnityEngine.Random.Range(1,3);
				
					if(Clippox.position.y<transform.position.y + 6 && Fase==1)
					{
						ChangeState(AlejarseBolazo, 1f);
					}
					else
					{
						ChangeState(RecularRapido, timeToWait);
					}
				}
			}

		}
	}
	
	void EstadoLanzazoReculandoPostAtaques2 ()
	{

		
		if(TimeScale > 1 )
		{
			// After the stagger the boss guards for 2 seconds and then roars a warning through
			// Aviso.
			ChangeState(Cubrirse, 2);
		}
		
	}
	
	void Cubrirse()
	{		
		if(initialising)
		{
				Sprite.PlayAnim(3);
		}
		if(TimeScale > 1 )
		{
			ChangeState(Aviso, 0.5f);
		}
	}
	
	void Aviso()
	{		
		if(initialising)
		{
				Sprite.PlayAnim(5);
				UPSound.PlayOneShot(Rugido);
		}
		if(TimeScale > 1 )
		{	
			// One roll in five leads to a quick strike after 0.5 to 0.9 s; otherwise Idle.
			int aqui = UnityEngine.Random.Range(0,5);
			if(aqui==0)
			{
			
				float esperar = UnityEngine.Random.Range(5,10);
				esperar*=0.1f;
				ChangeState( GolpeRapidoRecular, esperar);
			}
			else
			{
			ChangeState(Idle, 2);
			}
		}
	}
	void GolpeRapidoRecular()
	{
		if(initialising)
		{
			Sprite.PlayAnim(6);
			// Hits the player on entry without any range check.
			ClippoxS.RecibirGolpe(1);
		}
		
		if(TimeScale > 1 )
		{	
			float timeToWait = UnityEngine.Random.Range(1,3);
			
			int ir = UnityEngine.Random.Range(0,3);
			if(Fase==2 && ir==2)
			{
				ChangeState(RayosPre, 0.5f);
			}
			else if(Clippox.position.y<transform.position.y + 6 && Fase==1)
			{
				ChangeState(AlejarseBolazo, 1f);
			}
			else
			{
				ChangeState( RecularRapido, timeToWait);
			}

		}
	}
	
	void RecularRapido()
	{
		if(initialising)
		{
			Sprite.PlayAnim(12);
			
		}
		
		transform.Translate(Vector3.right *Velocidad*1.5f* Time.deltaTime);
		// No timer ends this state; it runs until LimiteDerecha, then goes to Idle, and in phase 2
		// one roll in four starts rays.
		if(transform.position.x >= LimiteDerecha.position.x)
		{
			ChangeState(Idle, 2);
			if(Fase==2)
			{
				int ir = UnityEngine.Random.Range(0,4);
				if(ir==2)
				{
					ChangeState(RayosPre, 0.5f);
				}
			}
		}

	}
	
	public override void EstadoLanzazo ()
	{
	
	}
		
	public void RecibirRayo()
	{		
		// No hacer daño si tiene la defensa levantada
		if(stateAction!=Cubrirse
		&& stateAction!=LlamarGaspas
		&& stateAction!=PreLanzarBolaUnica
		&& stateAction!= LanzarBolaUnica
		&& stateAction!= GolpeEnSuelo
		&& stateAction!= GolpeEnSueloA
		&& stateAction!= GolpeEnSueloLanzar
		&& stateAction!=GolpeRapidoRecular)
		{
			ChangeState(RayStunned,2);
		}

	}
		
	public override void RayStunned ()
	{
		if(initialising)
		{
				Sprite.PlayAnim(2);
		}
		if(TimeScale > 1 )
		{
			// The five lives are taken when the stun ends, e.g. Vidas 4 becomes -1 and the boss
			// dies.
			Vidas -=5;
			
			if(Vidas<=0)
			{
				ChangeState(Die,1);	
			}
			else
			{
				ChangeState(Idle, 2);
			}
			

		}
	}

	public override void Hielo ()
	{
		// No hacer nada, es un boss.
	}


	// Sección Bola
	void AlejarseMidFase()
	{
		// Si estás muy a la derecha sólo recula
		if(initialising)
		{
			// Far from the right bound or with the player out of reach, it retreats and summons;
			// otherwise it slams first, and GolpeEnSuelo leads to the summon as well.
			if( transform.position.x < LimiteDerecha.transform.position.x -10 
				|| transform.position.x -Clippox.position.x>DistanciaAtaque*1.2f)
			{
				ChangeState(RetrocederYLlamar,2);
			}
			// Si no está muy a la derecha pues...
			else
			{
				ChangeState(PreGolpeEnSuelo, 0.6f);
			}
		}
	}
	
	void RetrocederYLlamar ()
	{
		if(initialising)
		{
			Sprite.PlayAnim(12);
			// An object named CamaraNivel must exist; the camera is centred on FocusPoint while
			// the boss backs off.
			_camera = GameObject.Find ("CamaraNivel").GetComponent<CamaraSeguir>();
			if(_camera)
			{
				_camera.CenterAtPoint2(FocusTime, FocusPoint.position, FocusDistance);
			}
		}

		if(transform.position.x < LimiteDerecha.transform.position.x)
		{
			transform.Translate(Vector3.right *Velocidad*1.5f* Time.deltaTime);
		}
		else
		{
			ChangeState(GritoLlamadaGaspas, 2.8f);
		}
		
	}

	void GritoLlamadaGaspas()
	{
		if(initialising)
		{
			Sprite.PlayAnim(11);
			// Set before CrearGaspas runs to match the two minions it calls up.
			GaspasVivas = 2;
			UPSound.PlayOneShot(Llamada);			
		}
		
		if(TimeScale > 1)
		{
			CrearGaspas();
			
			ChangeState(LlamarGaspas, 2);
		}

	}
	
	void LlamarGaspas()
	{
		if(initialising)
		{
			Sprite.PlayAnim(3);
			// Every hand is regenerated once, on entry, and the fight resumes only after both
			// minions report death.
			foreach(ControladorManaGaspaJefa manita in Manas)
			{
				manita.Regenerar();
			}
		}
		
		// Cuando estén muertas las gaspas podrá continuar el combate
		if(TimeScale > 1 && GaspasVivas==0)
		{
			ChangeState(PreLanzarBola, 0.4f);
		}		
	}
	
	void PreLanzarBola()
	{
		if(initialising)
		{
			Sprite.PlayAnim(7);
			
			UPSound.PlayOneShot(Lanzar);			
		}
		if(TimeScale > 1)
		{
			// Integer Range 10 to 24 scaled by 0.1 gives a 1.0 to 2.4 s wind-up.
			float timeToWait = UnityEngine.Random.Range(10,25);
			timeToWait*=0.1f;
			ChangeState(LanzarBola, timeToWait);
		}
	}
	
	void LanzarBola ()
	{
		if(initialising)
		{
			// Spawned 10 units left and 2 up at z 0; with NumeroDeBolas 6 the
			// PreLanzarBola/LanzarBola loop throws six balls.
			Instantiate(Bola, new Vector3(transform.position.x-10, transform.position.y+2,0), Quaternion.identity);
			NumeroDeBolasTemp--;
		}
		if(TimeScale > 1)
		{
			if(NumeroDeBolasTemp>0)
			{
				ChangeState(PreLanzarBola, 0.4f);
			}
			else
			{
				NumeroDeBolasTemp = NumeroDeBolas;
				ChangeState(Idle, 2);
			}
				
		}
	}
	
	
	void CrearGaspas()
	{
		Gaspa1.SendMessage("Appear");
		Gaspa2.SendMessage("Appear");
	}
	
	public void GaspaMuerta()
	{
		// Each call lowers the count LlamarGaspas waits on.
		GaspasVivas--;
	}
	
	void PreGolpeEnSuelo()
	{
		if(initialising)
		{
			Sprite.PlayAnim(4);
			
			UPSound.PlayOneShot(AtaqueSuelo);			
		}
		if(TimeScale > 1)
		{
			ChangeState(GolpeEnSuelo, 0.4f);
		}
		
		
	}
	
	void GolpeEnSuelo ()
	{
		
		if(initialising)
		{
			if(transform.position.x -Clippox.position.x<DistanciaAtaque+1)
			{
			ClippoxS.GaspaLanzar();
			}
		}
		if(TimeScale > 1)
		{

			ChangeState(GritoLlamadaGaspas, 3);
		}		
	}
	
	
	// SECCIÓN LANZAZO
	
	void AlejarseBolazo()
	{
		// Si estás muy a la derecha sólo recula
		if(initialising)
		{
			// Same test as AlejarseMidFase, but the retreat lasts 1 to 3 whole seconds and leads
			// to a single ball instead of a summon.
			if( transform.position.x < LimiteDerecha.transform.position.x - 10
				|| transform.position.x -Clippox.position.x>DistanciaAtaque*1.2f)
			{
				int funcionar = UnityEngine.Random.Range(1,4);
				ChangeState(RetrocederYLanzar,funcionar);
			}
			// Si no está muy a la derecha pues...
			else
			{
				ChangeState(PreGolpeEnSueloA, 0.6f);
			}
		}
	}
	
	void RetrocederYLanzar ()
	{
		if(initialising)
		{
			Sprite.PlayAnim(12);
		}
		// Moves only while TimeScale is below 1 and left of the bound; either limit triggers the
		// throw.
		if(transform.position.x < LimiteDerecha.transform.position.x && TimeScale<1)
		{
			transform.Translate(Vector3.right *Velocidad*1.5f* Time.deltaTime);
		}
		else
		{
			ChangeState(PreLanzarBolaUnica,0.3f);
		}
	}
	
	void PreLanzarBolaUnica()
	{
		if(initialising)
		{
			Sprite.PlayAnim(7);
			
			UPSound.PlayOneShot(Lanzar,Volumen);			
		}
		if(TimeScale > 1)
		{
			float timeToWait = UnityEngine.Random.Range(10,25);
			timeToWait*=0.1f;
			ChangeState(LanzarBolaUnica, timeToWait);
		}
	}
	
	void LanzarBolaUnica ()
	{
		if(initialising)
		{
			Instantiate(Bola, new Vector3(transform.position.x-10, transform.position.y+2,0), Quaternion.identity);
		}
		if(TimeScale > 1)
		{	
			ChangeState(Idle, 2);
		}
	}
	
	void PreGolpeEnSueloLanzar()
	{
		if(initialising)
		{
			Sprite.PlayAnim(4);
			
			UPSound.PlayOneShot(AtaqueSuelo,Volumen);			
		}
		if(TimeScale > 1)
		{
			// Chain: slam, then after 2 s LanzarBolaDespuesdeGolpe, then one ball through
			// PreLanzarBolaUnica.
			ChangeState(GolpeEnSueloLanzar, 0.4f);
		}
		
		
	}
	
	void GolpeEnSueloLanzar ()
	{
		
		if(initialising)
		{
			print("TE ESTA LANZANDO");
			if(transform.position.x -Clippox.position.x<DistanciaAtaque+1)
			{
				ClippoxS.GaspaLanzar();
			}
		}
		if(TimeScale > 1)
		{
			ChangeState(LanzarBolaDespuesdeGolpe, 2);
		}		
	}
	
	void LanzarBolaDespuesdeGolpe()
	{
		if(TimeScale > 1)
		{	

			ChangeState(PreLanzarBolaUnica, 0.3f);
		}
		
	}
// SECCIÓN RAYOS
	// Está posado en el suelo esperando a que ejecute su ataque ranged
	void RayosPre()
	{
		if(initialising)
		{
			Sprite.PlayAnim(8);
		}
		if(TimeScale > 1)
		{
			// The volley runs RayosPre (2 s), RayosCargar (0.3 s) and RayosPegar, then Rayos
			// repeats every FrecuenciaEntreRayos.
			ChangeState(RayosCargar, 2);
		}
	}
	
	void RayosCargar()
	{
		if(initialising)
		{
			Sprite.PlayAnim(9);
			UPSound.PlayOneShot(Carga);
		}
		if(TimeScale > 1)
		{
			ChangeState(RayosPegar, 0.3f);
		}
	}
		
	void RayosPegar()
	{
		if(initialising)
		{
			Sprite.PlayAnim(10);
		}
		if(TimeScale > 1)
		{
			ChangeState(Rayos, FrecuenciaEntreRayos);
		}
	}
	
	void Rayos()
	{
		if(initialising)
		{
			Sprite.PlayAnim(10);
		
			Instantiate(Rayo);
		}
		if(TimeScale > 1)
		{
			// One ray is spawned on entry to each Rayos state, this one included, so a volley
			// fires NumeroDeRayos rays before the counter is reset.
			if(NumeroDeRayosTemp<=1)
			{
				ChangeState(Idle, 2);
				NumeroDeRayosTemp = NumeroDeRayos;
			}
			else
			{
				ChangeState(Rayos, FrecuenciaEntreRayos);
				NumeroDeRayosTemp--;
			}
		}
	}
	
	void OnGUI()
	{
		if(!ClippoxS.HideGUI)
		{
			if(ShowLifeBar)
			{				
				int i;
				// Example: LifeThres {8,16,24} with Vidas 10 stops at i=1; with Vidas 20 the loop
				// ends at i=2 without testing the last threshold.
				for(i=0;i<LifeThres.Length-1;i++)
				{
					if(Vidas<LifeThres[i]) break;
				}
				CurrentLifeTexture = LifeBars[i];
				
				// Three size tiers of the same bar (446×124, half and quarter size), each anchored
				// near the top-right corner.
				if(Screen.width>1800)
				{
					GUI.DrawTexture(new Rect(Screen.width-460,10,446,124), CurrentLifeTexture);
				}
				else if(Screen.width>480)
				{
					GUI.DrawTexture(new Rect(Screen.width-230,5,223,62), CurrentLifeTexture);
				}
				else
				{
					GUI.DrawTexture(new Rect(Screen.width-115,2.5f,111.5f,31f), CurrentLifeTexture);
				}
				
			}
			
		}
	}
	
	void OnTriggerEnter(Collider col)
	{
		// Touching the boss's trigger calls GaspaLanzarProteccion on the player.
		if(col.tag == "Clippox")
		{
			ClippoxS.GaspaLanzarProteccion();
		}
	}
}
