/*
 * Drives one flying enemy as a state machine inherited from Enemy: Update runs the current
 * stateAction each frame unless the game is paused, and every state method uses the initialising
 * flag for its one-time setup and a TimeScale check to decide when to move on. Idle watches for
 * Clippox and sends the Lorzo flying towards it in a zigzag (Volar) or straight into Furioso,
 * which pushes Clippox and starts the two-hit Attack loop. After attacks it flies back home
 * (VolarVolver), drops to the ground with iTween and recovers. Lanzazo, GolpeMagico, Rayo and
 * trigger contact are entry points that subtract Vidas or repel Clippox. The ice magic events
 * freeze it until resumed.
 */
using UnityEngine;

public class LorzoIA : Enemy
{
	/// <summary>
	/// Volume passed to the sounds played with a transform; the attack sounds are played without
	/// it.
	/// </summary>
	const float VolumenEfectos = 1.0f;

	//Min and max fly distance by X
	public float ViewDistance;
	public float FlySpeed;
	/// <summary>
	/// Largest X distance covered by one Volar or VolarVolver run, measured from StartFly.
	/// </summary>
	public float MaxFlyDistance; 
	/// <summary>
	/// Height above the ground hit point that the landing tweens move the Lorzo to.
	/// </summary>
	public float LorzoHeight;
	/// <summary>
	/// MinPosition and MaxPosition bound only Volar's X travel; VolarVolver ignores them.
	/// </summary>
	public Transform MinPosition;
	public Transform MaxPosition;
	float StartFly; //x pos
	/// <summary>
	/// Spawn position, used as home by VolarVolver and EsperarVolver.
	/// </summary>
	Vector3 StartPosition;
		
	//Contador del lorzo que lo hace esperar antes de atacar
	float TiempoReposo;
	
	/// <summary>
	/// Hits landed in the current combo; Attack stops hitting once it reaches 2 and AnimacionReposo
	/// resets it.
	/// </summary>
	int ContadorAtaque;
	/// <summary>
	/// Lances received; after the fourth one Lanzazo sends the Lorzo into Furioso and resets it.
	/// </summary>
	int ContadorDefensas;
	/// <summary>
	/// While true, Lanzazo ignores further lances; Furioso and EsperarEntreAtaques clear it.
	/// </summary>
	bool AtaqueMortal;
	
	//Mascaras de fisica
	public LayerMask mask;
	/// <summary>
	/// Built in Start from the "Suelo" layer; used by the downward raycasts before landing.
	/// </summary>
	LayerMask maskSuelo;
	/// <summary>
	/// Anything on these layers between the Lorzo and Clippox blocks sight in Idle.
	/// </summary>
	public LayerMask LineMask;

	/// <summary>
	/// True when turned to Y 180 degrees; the flying states move in +X when true and -X when false.
	/// </summary>
	bool DirectionRight;
	//Start fly para el con su posicion actual en X
	float FlyDistance;
	
	//Vector en diagonales, para hacer que el lorzo vuele en zigzag
	Vector3 semiUpVectorRight = new Vector3();
	Vector3 semiDownVectorRight = new Vector3();
	
	Vector3 semiUpVectorLeft = new Vector3();
	Vector3 semiDownVectorLeft = new Vector3();
	
	/// <summary>
	/// Seconds spent on the current zigzag segment; each segment lasts just over 0.2 s.
	/// </summary>
	float TimeOnVector;
	/// <summary>
	/// Zigzag segment index: 1 is straight, 2 and 0 are the diagonals, cycled 1 then 2 then 0 then
	/// 1.
	/// </summary>
	int CurrentVector;
	
	/// <summary>
	/// Handle to the rest sound from AnimacionReposo, so Die can cut it off.
	/// </summary>
	GameObject AudioGrito;
	
	void Start()
	{
		thisTransform = transform;
		Vidas = 4;	
		DirectionRight = false;
		FlyDistance = 0;
		StartFly = 0;
		StartPosition = thisTransform.position;
		TimeOnVector = 0;
		CurrentVector = 1;
		
		// The position cancels out, so each diagonal is a fixed offset: this one is (-1, -0.5, 0),
		// and the next three are (-1, 0.5, 0), (1, -0.5, 0) and (1, 0.5, 0).
		semiUpVectorRight = thisTransform.position - new Vector3(thisTransform.position.x + 1,thisTransform.position.y+0.5f,thisTransform.position.z);
		semiDownVectorRight = thisTransform.position - new Vector3(thisTransform.position.x + 1,thisTransform.position.y-0.5f,thisTransform.position.z);
		semiUpVectorLeft = thisTransform.position - new Vector3(thisTransform.position.x - 1,thisTransform.position.y+0.5f,thisTransform.position.z);
		semiDownVectorLeft = thisTransform.position - new Vector3(thisTransform.position.x - 1,thisTransform.position.y-0.5f,thisTransform.position.z);
		
		//Normalizar para que el Lorzo no vaya mas lento en sus diagonales.
		semiUpVectorRight = semiUpVectorRight.normalized;
		semiDownVectorRight = semiDownVectorRight.normalized;		
		semiUpVectorLeft = semiUpVectorLeft.normalized;
		semiDownVectorLeft = semiDownVectorLeft.normalized;
		
		BuscarClippox();
		
		maskSuelo = 1 << LayerMask.NameToLayer("Suelo");
		
		// Starting the rest timer now delays the first random rest in Idle by at least 5 seconds.
		TiempoReposo = Time.time;
		ContadorAtaque = 0;
		ContadorDefensas = 0;
				
		ChangeState(Idle, 2.0f);
		
		//Métodos que se suscriben a la magia del hielo.
		CharacterMaster.OnPauseMagic += OnPauseMagic;
		CharacterMaster.OnResumeMagic += OnResumeMagic;
	}

	void OnDisable()
	{
		//Métodos que se desuscriben a la magia del hielo
		CharacterMaster.OnPauseMagic -= OnPauseMagic;
		CharacterMaster.OnResumeMagic -= OnResumeMagic;
	}


	/// <summary>
	/// Freezes sound, sprite animation and any running tween, then parks the Lorzo in Hielo; Hielo
	/// does nothing here, so it stays put until OnResumeMagic. Congelado makes a lance kill it at
	/// once.
	/// </summary>
	void OnPauseMagic()
	{
		audio.Pause();
		Sprite.PauseAnim();
		iTween tempitween = gameObject.GetComponent(typeof(iTween)) as iTween;
		if (tempitween != null) iTween.Pause(gameObject);
		
		ChangeState(Hielo, 4.0f);
		Congelado = true;
	}

	/// <summary>
	/// Undoes OnPauseMagic: clears Congelado, returns to Idle, resumes a paused tween and removes
	/// the ice particles if any.
	/// </summary>
	void OnResumeMagic()
	{
		Congelado = false;
		ChangeState(Idle, 0.5f);
		
		iTween tempitween = gameObject.GetComponent(typeof(iTween)) as iTween;
		if (tempitween != null) iTween.Resume(gameObject);
		
		if (ParticulasHieloRerefencia != null) Destroy(ParticulasHieloRerefencia);
	}



	//Sobreescribir metodo de Enemy para congelar.
	public override void Hielo()
	{
		if (initialising)
		{
		}
	}

	void Update()
	{
		if (!PauseManager.Pause)
		{
			// Records the name of the running state method each frame.
			StateName = stateAction.Method.Name;

			// No state runs until ClippoxS is set; until then BuscarClippox is called again every
			// frame.
			if (ClippoxS)
			{
				stateAction();
			}
			else
			{
				BuscarClippox();
			}
		}
	}
	
	//Inicializar para que no me valla al estado de atacar
	public override void Idle()
	{
		// On entry it only turns to face Clippox (Y 0 when Clippox is to the left, 180 when to the
		// right) and reacts if Clippox is already visible.
		if (initialising)
		{
			//Mirar hacia clippox.
			if (Clippox.position.x < thisTransform.position.x)
			{
				thisTransform.eulerAngles = new Vector3(0,0,0);
				DirectionRight = false;
			}
			else
			{
				thisTransform.eulerAngles = new Vector3(0,180, 0);
				DirectionRight = true;
			}
			
			// Clippox is visible when within ViewDistance and no collider on LineMask lies on the
			// line between them.
			if (Vector3.Distance(thisTransform.position, Clippox.position) < ViewDistance 
			&& Physics.Raycast(thisTransform.position, Clippox.position - thisTransform.position, ViewDistance, LineMask) == false)
			{
				// Beyond 10 units the Lorzo closes in by flying; at 10 or less it goes straight to
				// Furioso.
				if (Vector3.Distance(thisTransform.position, Clippox.position) > 10)
				{
					//Comprobar la distancia
					ChangeState(Volar, 0.5f);
				}
				else
				{
					ChangeState(Furioso, 1.0f);
				}
			}
		}
		else
		{
			// Integer Random.Range excludes the maximum: temp is 0 to 9, so temp == 7 is a 1-in-10
			// chance per call, and tiempowait is 5 to 19 seconds, rerolled each call.
			int temp = Random.Range(0, 10);
			int tiempowait = Random.Range(5, 20);
			
			// A rest needs that roll, Clippox within 20 units and at least tiempowait seconds
			// since the last rest; e.g. with the last rest at 30 s and tiempowait 12, no rest
			// before 42 s.
			if (temp == 7 && (Vector3.Distance(Clippox.position, thisTransform.position) < 20) && Time.time > (TiempoReposo + tiempowait))
			{
				TiempoReposo = Time.time;
				ChangeState(AnimacionReposo, 1.0f);
			}
			else if (Vector3.Distance(thisTransform.position, Clippox.position) < ViewDistance 
			&& Physics.Raycast(thisTransform.position, Clippox.position - thisTransform.position, ViewDistance, LineMask) == false)
			{
				if (Vector3.Distance(thisTransform.position, Clippox.position) > 10)
				{
					//Comprobar la distancia
					ChangeState(Volar, 0.5f);
				}
				else
				{
					ChangeState(Furioso, 1.0f);
				}
			}
			else
			{
				// Re-entering Idle repeats the checks after the wait.
				ChangeState(Idle, 2.0f);
			}
		}		
	}
	
	
	public void AnimacionReposo()
	{
		if (initialising)
		{
			// Animation 8 is the one Lanzazo checks to tell that the Lorzo is resting and can be
			// hit directly.
			Sprite.PlayAnim(8);
			
			//Soniditos.						
			AudioGrito = UPSound.PlayOneShot("Audio/Reposo_Lorzo", VolumenEfectos, thisTransform);
			
			//Si tiene un contador de ataque lo reseteamos.
			if (ContadorAtaque > 0)
			{
				ContadorAtaque = 0;
				ChangeState(EsperarEntreAtaques, 1.5f);
			}
		}		
		
		if (TimeScale > 1) //Vuelve a su estado una vez termine la animacion
		{
			ChangeState(Idle, 2.0f);
		}
	}
	
	//Cuando Clippox este en rango, se cambiara a su vuelo y acercamiento
	
	public void CambiaraVuelo()
	{
		ChangeState(Volar, 2.0f);//Le esperamos que termine de gritar.
	}
	
	
	/// <summary>
	/// On entry it starts the fly animation and sound and records StartFly; then it moves each
	/// frame until it is 7 units short of Clippox, has flown MaxFlyDistance, or reaches MinPosition
	/// or MaxPosition, and then returns to Idle.
	/// </summary>
	public void Volar()
	{
		if (initialising)
		{
			
			Sprite.PlayAnim(1);
			
			//Sonidito vuelo.
			audio.Play();
			
			FlyDistance = 0;
			TimeOnVector = 0;
			
			StartFly = thisTransform.position.x;
		}
			
		// FlyDistance is only X travel: with StartFly 10 and the Lorzo now at 14.5 it is 4.5, so
		// flight continues while MaxFlyDistance is above 4.5.
		if (FlyDistance < MaxFlyDistance
		&& ((DirectionRight && thisTransform.position.x < MaxPosition.position.x) || (!DirectionRight && thisTransform.position.x > MinPosition.position.x)))
		{		
			if (DirectionRight)
			{
				// Stops 7 units before Clippox, inside Attack's 5-unit rays and its 7-unit reach
				// check once Idle sends it to Furioso.
				if (thisTransform.position.x < Clippox.position.x - 7)
				{
					TimeOnVector += Time.deltaTime;
					
					// CurrentVector keeps its value between flights, so Volar resumes the zigzag
					// where the previous one left off.
					if (CurrentVector == 1)
					{
						thisTransform.Translate(thisTransform.right * FlySpeed * Time.deltaTime);
						
						if (TimeOnVector > 0.2f)
						{
							CurrentVector = 2;
							TimeOnVector = 0;
						}
					}
					else if (CurrentVector == 0)
					{
						thisTransform.Translate(semiUpVectorRight * FlySpeed * Time.deltaTime);
						
						if (TimeOnVector > 0.2f)
						{
							CurrentVector = 1;
							TimeOnVector = 0;
						}
					}
					else if (CurrentVector == 2)
					{
						thisTransform.Translate(semiDownVectorRight * FlySpeed * Time.deltaTime);
						
						if (TimeOnVector > 0.2f)
						{
							CurrentVector = 0;
							TimeOnVector = 0;
						}
					}					
				}
				else
				{
					//Animacion STOP
					Sprite.StopAnim();
					ChangeState(Idle, 1.0f);
				}				
			}
			else
			{
				if (thisTransform.position.x > Clippox.position.x + 7)
				{
					TimeOnVector += Time.deltaTime;
					
					if (CurrentVector == 1)
					{
						// Going left multiplies by -1, so the left diagonals (1, ±0.5, 0) turn
						// into (-1, ∓0.5, 0).
						thisTransform.Translate(thisTransform.right * FlySpeed * Time.deltaTime * -1);
						
						if (TimeOnVector > 0.2f)
						{
							CurrentVector = 2;
							TimeOnVector = 0;
						}
					}
					else if (CurrentVector == 0)
					{
						thisTransform.Translate(semiUpVectorLeft * FlySpeed * Time.deltaTime * -1);
						
						if (TimeOnVector > 0.2f)
						{
							CurrentVector = 1;
							TimeOnVector = 0;
						}
					}
					else if (CurrentVector == 2)
					{
						thisTransform.Translate(semiDownVectorLeft* FlySpeed * Time.deltaTime * -1);
						
						if (TimeOnVector > 0.2f)
						{
							CurrentVector = 0;
							TimeOnVector = 0;
						}
					}
				}					
				else
				{
					//Animacion STOP
					Sprite.StopAnim();
					ChangeState(Idle, 1.0f);
				}					
			}
			
			FlyDistance = Mathf.Abs(thisTransform.position.x - StartFly);
		}
		else 
		{
			ChangeState(Idle, 1.0f);
		}
	}
	
	/// <summary>
	/// Waits out the delay set by Attack, clears AtaqueMortal and attacks again.
	/// </summary>
	public void EsperarEntreAtaques()
	{
		if (TimeScale > 1) //Vuelve a su estado una vez termine la animacion
		{
			AtaqueMortal = false;
			ChangeState(Attack, 2.0f);
		}		
	}
	
	//Atacar golpes y decidir si lo haces de anchas o estrechas.
	public override void Attack()
	{
		// All of Attack runs on entry. It casts 5 units along -right and then along +right on
		// mask; only a hit tagged "Clippox" leads to a blow, anything else or no hit goes to
		// EsperarVolver.
		if (initialising)
		{
			RaycastHit hit;
			if (Physics.Raycast(thisTransform.position, thisTransform.right * -1, out hit, 5, mask))
			{

				if (hit.transform.tag == "Clippox")
				{
					//Mirar hacia clippox.
					if (!DirectionRight)
					{
						thisTransform.eulerAngles = new Vector3(0, 0, 0);
						DirectionRight = false;
					}
					else
					{
						thisTransform.eulerAngles = new Vector3(0, 180, 0);
						DirectionRight = true;
					}
			
					// A blow needs Clippox within 7 units and fewer than 2 hits in the combo; it
					// costs Clippox 1 and the next wait is 0.7 or 1.0 s with equal odds, since
					// Random.Range(1, 3) gives 1 or 2.
					if (Vector3.Distance(thisTransform.position, Clippox.position) < 7 && ContadorAtaque < 2)
					{
						Sprite.PlayAnim(3);
						
						//Soniditoooo.
						int tempso = Random.Range(0,2);
						
						if (tempso == 0) UPSound.PlayOneShot("Audio/Lorzo_Ataque1");
						else UPSound.PlayOneShot("Audio/Lorzo_Ataque2");
						
						ContadorAtaque++;
						ClippoxS.RecibirGolpe(1);
						int random = Random.Range(1, 3);
						if (random == 2)
						{
							ChangeState(EsperarEntreAtaques, 0.7f);
						}
						else 
						{
							ChangeState(EsperarEntreAtaques, 1.0f);
						}
					}
					else if (ContadorAtaque >= 2)
					{
						ChangeState(AnimacionReposo, 1.0f);
					}
				}
				else
				{
					ChangeState(EsperarVolver, 2.0f);
				}
			}
			else if (Physics.Raycast(thisTransform.position, thisTransform.right, out hit, 5, mask))
			{
				if (hit.transform.tag == "Clippox")
				{
					if (DirectionRight)
					{
						thisTransform.eulerAngles = new Vector3(0, 0, 0);
						DirectionRight = false;
					}
					else
					{
						thisTransform.eulerAngles = new Vector3(0, 180, 0);
						DirectionRight = true;
					}
					
					
					
					if (Vector3.Distance(thisTransform.position, Clippox.position) < 7 && ContadorAtaque < 2)
					{
						Sprite.PlayAnim(3);
						
						//Soniditoooo.
						if (ContadorAtaque == 0) UPSound.PlayOneShot("Audio/Ataque_Lorzo");
						
						ContadorAtaque++;
						ClippoxS.RecibirGolpe(1);
						int random = Random.Range(1, 3);
						if (random == 2)
						{
							ChangeState(EsperarEntreAtaques, 0.7f);
						}
						else 
						{
							ChangeState(EsperarEntreAtaques, 1.0f);
						}
					}
					else if (ContadorAtaque >= 2)
					{
						ChangeState(AnimacionReposo, 1.0f);
					}
					
					
					// This roll runs after the blow logic above, and the ChangeState it picks
					// comes after the ones made above.
					int random2 = Random.Range(1, 3);
					if (random2 == 2)
					{
						ChangeState(Attack, 2.0f);
					}
					else
					{
						ChangeState(EsperarEntreAtaques, 1.0f);
					}
					
				}
				else 
				{
					ChangeState(EsperarVolver, 0.5f);
				}
				
			}
			else
			{
				ChangeState(EsperarVolver, 0.5f);
			}
		}
	}
	
	/// <summary>
	/// Once the wait ends, decides between flying home, striking again, or idling if already near
	/// home.
	/// </summary>
	public void EsperarVolver()
	{
		if (TimeScale > 1) //Vuelve a su estado una vez termine la animacion
		{
			//Esperar y hacer una tirada para mirar si sigue volviendo o si te quiere pegar.
			if (Vector3.Distance(thisTransform.position, StartPosition) > (ViewDistance * 0.4f))
			{
				// temp is 1 to 199, so temp > 20 holds for 179 of 199 values, about 90%; an attack
				// also needs Clippox within 7 units.
				int temp = Random.Range(1, 200);
				
				if (temp > 20 && Vector3.Distance(thisTransform.position, Clippox.position) < 7)
				{
					ChangeState(Attack, 2.0f);
				}
				else
				{
					ChangeState(VolarVolver, 0.7f);
				}
				
			}
			else
			{
				ChangeState(Idle, 2.0f);
			}
		}
	}
	
	/// <summary>
	/// Like Volar, but it heads back towards StartPosition: it moves while more than 5 units short
	/// of home on X and while Clippox is behind it, and once MaxFlyDistance is flown it lands
	/// through BajarVolver instead of stopping in the air.
	/// </summary>
	public void VolarVolver()
	{
		if (initialising)
		{
			Sprite.PlayAnim(1);
			//Sonidito vuelo.
			audio.Play();
			FlyDistance = 0;
			TimeOnVector = 0;
			// Resetting to 0 makes each return flight start on the diagonal segment.
			CurrentVector = 0;			
			StartFly = thisTransform.position.x;
		}
		
		if (FlyDistance < MaxFlyDistance)
		{		
			if (DirectionRight)
			{
				if (thisTransform.position.x < StartPosition.x - 5)
				{
					if (Clippox.position.x < thisTransform.position.x)
					{
						TimeOnVector += Time.deltaTime;
						
						if (CurrentVector == 1)
						{
							thisTransform.Translate(thisTransform.right * FlySpeed * Time.deltaTime);
							
							if (TimeOnVector > 0.2f)
							{
								
								CurrentVector = 2;
								TimeOnVector = 0;
							}
						}
						else if (CurrentVector == 0)
						{
							thisTransform.Translate(semiUpVectorRight * FlySpeed * Time.deltaTime);
							
							if (TimeOnVector > 0.2f)
							{
								CurrentVector = 1;
								TimeOnVector = 0;
							}
						}
						else if (CurrentVector == 2)
						{
							thisTransform.Translate(semiDownVectorRight * FlySpeed * Time.deltaTime);
							
							if (TimeOnVector > 0.2f)
							{
								CurrentVector = 0;
								TimeOnVector = 0;
							}
						}					
					}
					else
					{
						//Animacion STOP
						Sprite.StopAnim();
						ChangeState(Idle, 1);
					}				
				}
				else
				{
					//Animacion STOP
					Sprite.StopAnim();
					ChangeState(Idle, 1);
				}
			}
			else
			{
				if (thisTransform.position.x > StartPosition.x + 5)
				{
							
			
					if (Clippox.position.x > thisTransform.position.x)
					{
						Debug.Log(TimeOnVector);
						TimeOnVector += Time.deltaTime;
						
						if (CurrentVector == 1)
						{
							thisTransform.Translate(thisTransform.right * FlySpeed * Time.deltaTime * -1);
							
							if (TimeOnVector > 0.2f)
							{
								CurrentVector = 2;
								TimeOnVector = 0;
							}
						}
						else if (CurrentVector == 0)
						{
							thisTransform.Translate(semiUpVectorLeft * FlySpeed * Time.deltaTime * -1);
							
							if (TimeOnVector > 0.2f)
							{
								CurrentVector = 1;
								TimeOnVector = 0;
							}
						}
						else if (CurrentVector == 2)
						{
							thisTransform.Translate(semiDownVectorLeft* FlySpeed * Time.deltaTime * -1);
							
							if (TimeOnVector > 0.2f)
							{
								CurrentVector = 0;
								TimeOnVector = 0;
							}
						}
					}					
					else
					{
						//Animacion STOP
						Sprite.StopAnim();
						ChangeState(Idle, 1);
					}					
				}
				else
				{
					//Animacion STOP
					Sprite.StopAnim();
					ChangeState(Idle, 1);
				}
			}
			
			FlyDistance = Mathf.Abs(thisTransform.position.x - StartFly);
		}
		else 
		{
			ChangeState(BajarVolver, 1.0f);
		}
	}
	
	/// <summary>
	/// Casts straight down on the "Suelo" layer and tweens 3 units forward to LorzoHeight above the
	/// hit point over 1 s; if the ray misses or the tag differs, it re-enters itself to try again.
	/// </summary>
	public void BajarVolver()
	{
		if (initialising)
		{
			RaycastHit hit;
			
			if (Physics.Raycast(thisTransform.position, thisTransform.up*-1, out hit, Mathf.Infinity, maskSuelo))
			{	
				if (hit.transform.tag == "Suelo")
				{
					if (DirectionRight)
					{
						iTween.MoveTo(this.gameObject, iTween.Hash("position", new Vector3(thisTransform.position.x+3, hit.point.y+LorzoHeight, thisTransform.position.z), "time", 1.0f));
					}
					else
					{
						iTween.MoveTo(this.gameObject, iTween.Hash("position", new Vector3(thisTransform.position.x-3, hit.point.y+LorzoHeight, thisTransform.position.z), "time", 1.0f));
					}
				}
				else
				{
					ChangeState(BajarVolver, 1.0f);
				}
			}
			else
			{
				ChangeState(BajarVolver, 1.0f);
			}
		}
		// After the landing it stops the fly sound, plays animation 2 and goes through Recuperar
		// back to Idle.
		if (TimeScale > 0.5f) //Vuelve a su estado una vez termine la animacion
		{
			audio.Stop();
			Sprite.PlayAnim(2);
			CambiaraReposo();
		}
	}
	
	public void CambiaraReposo()
	{
		ChangeState(Recuperar, 0.5f);
	}	
	
	public void Recuperar()
	{
		if (TimeScale > 1) //Vuelve a su estado una vez termine la animacion
		{
			ChangeState(Idle, 2.0f);
		}
	}
	
	/// <summary>
	/// A magic hit on a flying Lorzo knocks it to the ground; otherwise it costs 2 lives in
	/// EstadoGolpeMagico.
	/// </summary>
	public void GolpeMagico()
	{
		if (stateAction != Volar && stateAction != VolarVolver)
		{
			ChangeState(EstadoGolpeMagico, 0.5f);
		}
		else
		{
			ChangeState(GolpeEnVuelo, 0.5f);
		}
	}
	
	/// <summary>
	/// A lance kills a frozen Lorzo outright. Otherwise each lance counts: with the count at 0,
	/// lances one to three can hurt and the fourth starts Furioso with AtaqueMortal set, which
	/// makes lances do nothing until that flag is cleared.
	/// </summary>
	public void Lanzazo()
	{
		if (Congelado)
		{
			ChangeState(Die, 0.5f);
		}
		else if (AtaqueMortal == false)
		{
			ContadorDefensas++;
			if (ContadorDefensas > 3 && AtaqueMortal == false)
			{
				ContadorDefensas = 0;
				AtaqueMortal = true;
				ChangeState(Furioso, 1.0f);
			}
			else if (stateAction != Furioso && AtaqueMortal == false)
			{		
				// While the rest animation plays a lance takes a life directly; otherwise it takes
				// one only through EstadoLanzazo, and not while flying.
				if (Sprite.CurAnimIndex != 8) //Si no esta en la animacion de reposo
				{
					Debug.Log("NO REPOSO");
					if (stateAction != Volar && stateAction != VolarVolver)
					{
						ChangeState(EstadoLanzazo, 0.5f);
					}
				}
				else
				{
					Sprite.PlayAnim(9);
					Debug.Log("QUITAMOS VIDAS");
					Vidas -= 1;
					
					if (Vidas <= 0)
					{
						ChangeState(Die, 0.6f);
					}
				}
			}
		}
	}
	
	//Si el Lorzo se ve obligado a entrar en combate
	public void Furioso()
	{
		if (initialising)
		{
			Sprite.PlayAnim(10);
			
			// The value passed to RecibirGolpeLanzar depends only on which side of Clippox the
			// Lorzo stands.
			int tempdir = -23;
			
			UPSound.PlayOneShot("Audio/Reposo_Lorzo", VolumenEfectos, thisTransform);
			
			if (thisTransform.position.x < Clippox.position.x)
			{
				tempdir = -22;
			}
			else
			{
				tempdir = -21;
			}
			
			ClippoxS.RecibirGolpeLanzar(tempdir);
		}
		
		// Clears AtaqueMortal so lances count again, then starts the attack loop.
		if (TimeScale > 1) //Vuelve a su estado una vez termine la animacion
		{
			AtaqueMortal = false;
			ChangeState(Attack, 2.0f);
		}
	}
	
	public void Rayo()
	{
		ChangeState(RayStunned, 2.0f);	
	}
	
	
	
	
	
	//Cuando esta en el aire y se le da un golpe magico por Clippox.
	
	public void GolpeEnVuelo()
	{
		// Plays the hit animation and tweens to the ground like BajarVolver but in 0.5 s; iTween
		// then calls CambiaraCaer by name, which starts Caer and then Idle. A missed ground ray
		// retries the state.
		if (initialising)
		{
			Sprite.PlayAnim(4);
			RaycastHit hit;
			
			if (Physics.Raycast(thisTransform.position, thisTransform.up*-1, out hit, Mathf.Infinity, maskSuelo))
			{	
				if (hit.transform.tag == "Suelo")
				{
					if (DirectionRight)
					{
						iTween.MoveTo(this.gameObject, iTween.Hash("position", new Vector3(thisTransform.position.x+3, hit.point.y+LorzoHeight, thisTransform.position.z), "time", 0.5f, "onComplete", "CambiaraCaer"));
					}
					else
					{
						iTween.MoveTo(this.gameObject, iTween.Hash("position", new Vector3(thisTransform.position.x-3, hit.point.y+LorzoHeight, thisTransform.position.z), "time", 0.5f, "onComplete", "CambiaraCaer"));
					}
				}
				else
				{
					ChangeState(GolpeEnVuelo, 2.0f);
				}
			}
			else
			{
				ChangeState(GolpeEnVuelo, 2.0f);
			}
		}
	}
	
	
	public void CambiaraCaer()
	{
		ChangeState(Caer, 1.0f);
	}
	
	public void Caer()
	{
		if (initialising)
		{
			Sprite.PlayAnim(6);
		}
		
		if (TimeScale > 1) //Animacion multiples golpes.
		{
			ChangeState(Idle, 2.0f);
		}
	}
	
	
	public override void EstadoLanzazo()
	{
		if (initialising)
		{
			Sprite.PlayAnim(4);
			// With the starting 4 lives, four of these steps kill the Lorzo.
			Vidas -= 1;
				
			if (Vidas <= 0)
			{
				ChangeState(Die, 0.6f);
			}	
		}
		
		if (TimeScale > 1) //Vuelve a su estado una vez termine la animacion
		{
			Sprite.StopAnim();
			ChangeState(Attack, 2.0f);
		}
	}
	
	
	void EstadoGolpeMagico()
	{
		if (initialising)
		{
			Sprite.PlayAnim(4);
			Vidas -= 2;
				
			if (Vidas <= 0)
			{
				ChangeState(Die, 0.6f);
			}	
		}
		
		if (TimeScale > 1) //Vuelve a su estado una vez termine la animacion
		{
			Sprite.StopAnim();
			ChangeState(Attack, 2.0f);
		}
	}
	
	public override void RayStunned()
	{
		if (initialising)
		{
			Sprite.PlayAnim(4);
		}
		
		if (TimeScale > 1) //Vuelve a su estado una vez termine la animacion
		{
			// Whatever the remaining lives, RayStunned always ends in Die.
			Vidas -= 10;
			ChangeState(Die, 0.6f);
		}
	}
	
	public override void Die()
	{
		if (initialising)
		{
			// Moves the Lorzo 10 units back on Z while the death animation plays.
			thisTransform.position = new Vector3(thisTransform.position.x, thisTransform.position.y, thisTransform.position.z-10);
			
			//Animacion de muerte
			Sprite.PlayAnim(5);
			
			//Sonido grito muerte lorzo.
			if (Congelado)
			{
				UPSound.PlayOneShot("Audio/MuerteCongelado");
			}
			else
			{
				UPSound.PlayOneShot("Audio/Desaparecer");
			}
			
			if (AudioGrito) Destroy(AudioGrito);
		}
		
		if (TimeScale > 1) //Destruimos cuando termine la animacion
		{
			// Needs a parent transform: its name keys the saved Destroyed state.
			GameSaveSystem.SaveObjectState(this.transform.parent.name, SaveObject.States.Destroyed);
			Destroy(this.gameObject);
		}
	}
	
	//Detecta Clippox para cambiar de estado.
	void OnTriggerEnter(Collider coll)
	{
		// Any contact with Clippox outside Die pushes Clippox away and starts the repel sequence;
		// the animation is skipped while frozen.
		if (coll.transform.tag == "Clippox" && 
		stateAction != Die)
		{
			if (!Congelado)
			{
				Sprite.PlayAnim(7);
			}
			
			int tempdir = -23;
			
			if (thisTransform.position.x < Clippox.position.x)
			{
				tempdir = -22;
			}
			else
			{
				tempdir = -21;
			}
			
			ClippoxS.RecibirGolpeLanzar(tempdir);
			
			ChangeState(PreVueloRepeler, 0.3f);
			
		}
	}
	
	
	//Estado de repelido Antes de volar.
	
	public void PreVueloRepeler()
	{
		// If Clippox is still within 6 units it is pushed again, with the positive codes this
		// time, before the Lorzo moves on to GolpeEnVueloRepeler.
		if (TimeScale > 1)
		{	
			if (Vector3.Distance(thisTransform.position, Clippox.position) < 6)
			{
				Sprite.PlayAnim(7);
				
				int tempdir = 23;
			
				if (thisTransform.position.x < Clippox.position.x)
				{
					tempdir = 22;
				}
				else
				{
					tempdir = 21;
				}
				
				ClippoxS.RecibirGolpeLanzar(tempdir);
				ChangeState(PreVueloRepeler, 0.3f);
			}
			
			ChangeState(GolpeEnVueloRepeler, 1.0f);
		}
	}
	
	public void GolpeEnVueloRepeler()
	{
		// Same landing as GolpeEnVuelo but with animation 2; it also ends through CambiaraCaer,
		// Caer and Idle.
		if (initialising)
		{
			Sprite.PlayAnim(2);
			RaycastHit hit;
			
			if (Physics.Raycast(thisTransform.position, thisTransform.up*-1, out hit, Mathf.Infinity, maskSuelo))
			{	
				if (hit.transform.tag == "Suelo")
				{
					if (DirectionRight)
					{
						iTween.MoveTo(this.gameObject, iTween.Hash("position", new Vector3(thisTransform.position.x+3, hit.point.y+LorzoHeight, thisTransform.position.z), "time", 0.5f, "onComplete", "CambiaraCaer"));
					}
					else
					{
						iTween.MoveTo(this.gameObject, iTween.Hash("position", new Vector3(thisTransform.position.x-3, hit.point.y+LorzoHeight, thisTransform.position.z), "time", 0.5f, "onComplete", "CambiaraCaer"));
					}
				}
				else
				{
					ChangeState(GolpeEnVueloRepeler, 2.0f);
				}
			}
			else
			{
				ChangeState(GolpeEnVueloRepeler, 2.0f);
			}
		}
	}
}
