/*
 * A flying enemy run as a state machine: Update calls the current stateAction delegate each frame,
 * unless the game is paused or the renderer is off screen, and only once a Clippox reference has
 * been found. Idle scans left and right with raycasts, then picks a flight direction through the
 * PreVolar states. The flight states zigzag between MinPosition and MaxPosition and drop into
 * Attack when Clippox is spotted below. After an attack, EsperarEntreAtaques may escalate to
 * Furioso. Lanzazo handles being hit and counts Vidas down to Die, which records the death and
 * destroys the object. Pause and freeze-magic handlers are attached in Start and removed in
 * OnDisable.
 */
using UnityEngine;
using System;

public class IALorzo : Enemy {
	#region Clase
	
	/// <summary>
	/// Volume passed to every PlayOneShot call in this class.
	/// </summary>
	private const float VolumenEfectos = 1;

	public float ViewDistance;
	public float FlySpeed;
	public Transform MinPosition;
	public Transform MaxPosition;

	/// <summary>
	/// Hits landed on Clippox since the last Furioso; EsperarEntreAtaques and Lanzazo weigh it to
	/// decide whether to go Furioso.
	/// </summary>
	int Ataques;

	//Vectores de movimiento Auxiliar
	private Vector3 semiUpVectorRight;
	/// <summary>
	/// Each of these is built from a position minus an offset of that position, so the position
	/// cancels out and only the fixed offset remains.
	/// </summary>
	private Vector3 semiDownVectorRight;
	private Vector3 semiUpVectorLeft;
	private Vector3 semiDownVectorLeft;
	/// <summary>
	/// Grows by Time.deltaTime while flying; each zigzag leg ends once it passes 0.2 seconds.
	/// </summary>
	private float TimeOnVector; //Tiempo en el vector current
	private int CurrentVector;  //0=>Arriba, 1=>Derecha, 2=>Abajo
	/// <summary>
	/// Ground height captured in Start; most states snap the Y position back to it after flight
	/// lifted the body.
	/// </summary>
	float YInicial;

	/// <summary>
	/// Hits absorbed outside Furioso; once it is above 2, the next hit resets it and triggers
	/// Furioso.
	/// </summary>
	int NumeroDefensas;
	/// <summary>
	/// Set by OnTriggerEnter so Furioso's setup skips its raycast check.
	/// </summary>
	private bool VieneDeTrigger = false;
	public AudioClip Ataque1;
	public AudioClip Ataque2;

	public AudioClip Reposo;

	public AudioClip Golpe1;
	public AudioClip Golpe2;
	public AudioClip Golpe3;
	public AudioClip Golpe4;

	public AudioClip Muerte;
	public AudioClip MuerteHielo;

	// layerMask for the raycast so only walls (they are in this layer) are in sight
	public LayerMask mask;
	
	// Auxiliar para no estar corriendo este metodo todo el rato
	private Renderer thisRenderer;
	
	// Por defecto que mire a la derecha
	bool MirandoDerecha = true;

	#endregion
	
	#region Mono

	// Use this for initialization
	void Start() {
		Startb();

		// Six lives; each effective hit in Lanzazo or EstadoLanzazo removes one.
		Vidas = 6;
		TimeOnVector = 0;
		// Flight starts on the straight leg; CurrentVector is not reset between flights, only
		// TimeOnVector is.
		CurrentVector = 1;
		YInicial = thisTransform.position.y;

		//Crea los vectores para movimiento en el aire
		semiUpVectorRight = thisTransform.position - new Vector3(thisTransform.position.x + 1, thisTransform.position.y+0.5f, thisTransform.position.z);
		semiDownVectorRight = thisTransform.position - new Vector3(thisTransform.position.x + 1, thisTransform.position.y-0.5f, thisTransform.position.z);
		semiUpVectorLeft = thisTransform.position - new Vector3(thisTransform.position.x - 1, thisTransform.position.y+0.5f, thisTransform.position.z);
		semiDownVectorLeft = thisTransform.position - new Vector3(thisTransform.position.x - 1, thisTransform.position.y-0.5f, thisTransform.position.z);
		
		semiUpVectorRight = semiUpVectorRight.normalized;
		semiDownVectorRight = semiDownVectorRight.normalized;
		semiUpVectorLeft = semiUpVectorLeft.normalized;
		semiDownVectorLeft = semiDownVectorLeft.normalized;	
		
		BuscarClippox();
		
		// Ors the Enemigo and Props layer bits, then inverts them, so every raycast in this class
		// ignores those two layers and can hit anything else. This replaces whatever mask was set
		// in the inspector.
		mask = (1 << LayerMask.NameToLayer("Enemigo") | 1 << LayerMask.NameToLayer("Props"));
		mask = ~mask;
		
		// These handlers are removed again in OnDisable so the static events do not keep calling
		// into a disabled object.
		CharacterMaster.OnPauseMagic += OnPauseMagic;
		CharacterMaster.OnResumeMagic += OnResumeMagic;
		PauseManager.OnGamePause += OnGamePause;
		PauseManager.OnGameResume += OnGameResume;	
		
		ChangeState(Idle, 1f);
		
		// Cached for the isVisible check in Update.
		thisRenderer = renderer;
	}

	void OnDisable() {
		CharacterMaster.OnPauseMagic -= OnPauseMagic;
		CharacterMaster.OnResumeMagic -= OnResumeMagic;
		PauseManager.OnGamePause -= OnGamePause;
		PauseManager.OnGameResume -= OnGameResume;
	}
	
	void OnGamePause() {
		audio.Pause();
		Sprite.PauseAnim();
	}
	
	void OnGameResume() {
		// The looping audio is only resumed while flying, since the flight states are the ones
		// that play it.
		if (stateAction == VolarDerecha || stateAction == VolarIzquierda)
			audio.Play();

		Sprite.UnpauseAnim();
	}
	
	void OnPauseMagic() {	
		audio.Pause();
		Sprite.PlayAnim(11);
		// Snaps back to ground height and stops any iTween running on this object before switching
		// to Hielo for 4.
		thisTransform.position = new Vector3(thisTransform.position.x, YInicial, thisTransform.position.z);
		iTween.Stop(gameObject);
		ChangeState(Hielo, 4);
		Congelado = true;
	}

	void OnResumeMagic() {
		Congelado = false;
		// Leaving Hielo also destroys the ice particle object if one is referenced.
		ChangeState(Idle, 0.5f);
		
		if (ParticulasHieloRerefencia != null)
			Destroy(ParticulasHieloRerefencia);
	}
	
	// Update is called once per frame
	void Update() {
		if (PauseManager.Pause || !thisRenderer.isVisible)
			return;

		// Records the current state's method name.
		StateName = stateAction.Method.Name;

		if (ClippoxS)
			stateAction();
		else {
			// Without a Clippox reference no state runs; the search is retried every frame until
			// it succeeds.
			BuscarClippox();
		}
	}

	#endregion
	
	#region Estados
	public override void Idle() {
		
		if (initialising)
			thisTransform.position = new Vector3(thisTransform.position.x, YInicial, thisTransform.position.z);

		RaycastHit hit;
		// Short 3-unit check on both sides. The left ray is cast only when the right ray hits
		// nothing, so any object within 3 units on the right hides Clippox on the left.
		if (Physics.Raycast(thisTransform.position, Vector3.right, out hit, 3.0f, mask)) {
			if (hit.transform.tag == "Clippox")//clipox te ve
				ChangeState(Attack, 2f);
		}
		else if (Physics.Raycast(thisTransform.position, Vector3.right * -1, out hit, 3.0f, mask)) {
			if (hit.transform.tag == "Clippox")//clipox te ve
				ChangeState(Attack, 2f);
		}

		// After the wait, looks ViewDistance ahead in the facing direction. It flies toward
		// Clippox if Clippox is seen and still inside the patrol bounds; otherwise it flies the
		// other way, so it keeps patrolling back and forth.
		if (TimeScale > 1) {
			RaycastHit hit1;
			//Si esta Mirando a la Derecha
			if (MirandoDerecha) {
				if (Physics.Raycast(thisTransform.position, Vector3.right, out hit1, ViewDistance, mask)
					&& hit1.transform.tag == "Clippox"//clipox te ve
					&& Clippox.position.x < MaxPosition.position.x)
					ChangeState(PreVolarDerecha, 0.1f);
				else
					ChangeState(PreVolarIzquierda, 0.1f);
			}
			//Si Esta mirando a la Izquierda
			else {
				if (Physics.Raycast(thisTransform.position, Vector3.right * -1, out hit1, ViewDistance, mask)
					&& hit1.transform.tag == "Clippox"//clipox te ve
					&& Clippox.position.x > MinPosition.position.x)
					ChangeState(PreVolarIzquierda, 0.1f);
				else
					ChangeState(PreVolarDerecha, 0.1f);	
			}
		}

	}
	
	void PreVolarDerecha() {
		
		if (initialising) {
			thisTransform.position = new Vector3(thisTransform.position.x, YInicial, thisTransform.position.z);
			Sprite.PlayAnim(0);
		}
		
		if (TimeScale > 1)
			ChangeState(VolarDerecha, 0.1f);
		
	}
	
	void PreVolarIzquierda() {
		
		if (initialising) {
			Sprite.PlayAnim(0);
			thisTransform.position = new Vector3(thisTransform.position.x, YInicial, thisTransform.position.z);
		}
		// Leaving to the left waits 2 before taking off, while the right side waits only 0.1.
		if (TimeScale > 1)
			ChangeState(VolarIzquierda, 2f);
		
	}
	
	void VolarDerecha() {
		
		//En el initialising
		if (initialising) {
			// A Y rotation of 180 is used as facing right throughout this class, and 0 as facing
			// left.
			thisTransform.eulerAngles = new Vector3(0, 180, 0);
			Sprite.PlayAnim(1);//Start Flying
			audio.Play();
			TimeOnVector = 0;
			MirandoDerecha = true;
			//Se lo lanza un poquito para que no bugee con el suelo
			thisTransform.position = new Vector3(thisTransform.position.x, thisTransform.position.y+1, thisTransform.position.z);
		}
		
		// Hace un raycast, para ver si le da a la cliper, la ataca
		RaycastHit hit;
		// Both rays start 2 units below the body and reach 4 units, so they can find Clippox on
		// the ground while the enemy is in the air. The left ray is cast only if the right one
		// hits nothing.
		if (Physics.Raycast(new Vector3(thisTransform.position.x,thisTransform.position.y - 2, thisTransform.position.z), Vector3.right, out hit, 4.0f, mask)) {
			if (hit.transform.tag == "Clippox") {
				Sprite.PlayAnim(2);//Stop Flying
				thisTransform.position = new Vector3(thisTransform.position.x, YInicial, thisTransform.position.z);
				audio.Stop();
				ChangeState(Attack, 2f);
				thisTransform.eulerAngles = new Vector3(0,180,0);
				MirandoDerecha = true;
			}
		}
		else if (Physics.Raycast(new Vector3(thisTransform.position.x, thisTransform.position.y - 2, thisTransform.position.z), Vector3.right * -1, out hit, 4.0f, mask)) {
			if (hit.transform.tag == "Clippox") {
				Sprite.PlayAnim(2);//Stop Flying
				thisTransform.position = new Vector3(thisTransform.position.x, YInicial, thisTransform.position.z);
				audio.Stop();
				ChangeState(Attack, 2f);
				thisTransform.eulerAngles = new Vector3(0,0,0);
				MirandoDerecha = false;
			}
		}
		
		//Si es menor que su limite de posicion
		if (thisTransform.position.x < MaxPosition.position.x) {
			
			TimeOnVector += Time.deltaTime;
			
			// Legs cycle 1 (straight) to 2 to 0 and back to 1, each lasting just over 0.2 seconds.
			// That gives the zigzag path.
			if (CurrentVector == 1) {
				
				thisTransform.Translate(thisTransform.right * FlySpeed * Time.deltaTime);
				if (TimeOnVector > .2f) {
					CurrentVector = 2;
					TimeOnVector = 0;
				}
			}
			else if (CurrentVector == 0) {
				thisTransform.Translate(semiUpVectorRight * FlySpeed * Time.deltaTime);
				if (TimeOnVector > .2f) {
					CurrentVector = 1;
					TimeOnVector = 0;
				}
			}
			else if (CurrentVector == 2) {
				thisTransform.Translate(semiDownVectorRight * FlySpeed * Time.deltaTime);
				if (TimeOnVector > .2f) {
					CurrentVector = 0;
					TimeOnVector = 0;
				}
			}
		}
		else {
			Sprite.PlayAnim(2);//Stop Flying
			thisTransform.position = new Vector3(thisTransform.position.x, YInicial, thisTransform.position.z);
			audio.Stop();
			ChangeState(Idle, 1f);
		}
	}
	
	void VolarIzquierda() {
		
		//En el initialising
		if (initialising) {
			thisTransform.eulerAngles = new Vector3(0, 0, 0);
			Sprite.PlayAnim(1);//Start Flying
			audio.Play();
			TimeOnVector = 0;
			MirandoDerecha = false;
			//Se lo lanza un poquito para que no bugee con el suelo
			thisTransform.position = new Vector3(thisTransform.position.x, thisTransform.position.y+1, thisTransform.position.z);
		}
		
		// Hace un raycast, para ver si le da a la cliper, la ataca
		RaycastHit hit;
		// Same ground detection as VolarDerecha: the rays face the same way, and a hit turns the
		// enemy toward whichever side Clippox is on.
		if (Physics.Raycast(new Vector3(thisTransform.position.x,thisTransform.position.y - 2, thisTransform.position.z), Vector3.right, out hit, 4.0f, mask)) {
			if (hit.transform.tag == "Clippox") {
				Sprite.PlayAnim(2);//Stop Flying
				thisTransform.position = new Vector3(thisTransform.position.x, YInicial, thisTransform.position.z);
				audio.Stop();
				ChangeState(Attack, 2f);
				thisTransform.eulerAngles = new Vector3(0,180,0);
				MirandoDerecha = true;
			}
		}
		else if (Physics.Raycast(new Vector3(thisTransform.position.x, thisTransform.position.y - 2, thisTransform.position.z), Vector3.right * -1, out hit, 4.0f, mask)) {
			if (hit.transform.tag == "Clippox") {
				Sprite.PlayAnim(2);//Stop Flying
				thisTransform.position = new Vector3(thisTransform.position.x, YInicial, thisTransform.position.z);
				audio.Stop();
				ChangeState(Attack, 2f);
				thisTransform.eulerAngles = new Vector3(0,0,0);
				MirandoDerecha = false;
			}
		}
		
		//Si es mayor que su limite de posicion
		if (thisTransform.position.x > MinPosition.position.x) {

			TimeOnVector += Time.deltaTime;

			if (CurrentVector == 1) {

				thisTransform.Translate(thisTransform.right * FlySpeed * Time.deltaTime * -1);
				if (TimeOnVector > .2f) {
					CurrentVector = 2;
					TimeOnVector = 0;
				}
			}
			else if (CurrentVector == 0) {
				thisTransform.Translate(semiUpVectorLeft * FlySpeed * Time.deltaTime * -1);
				if (TimeOnVector > .2f) {
					CurrentVector = 1;
					TimeOnVector = 0;
				}
			}
			else if (CurrentVector == 2) {
				thisTransform.Translate(semiDownVectorLeft * FlySpeed * Time.deltaTime * -1);
				if (TimeOnVector > .2f) {
					CurrentVector = 0;
					TimeOnVector = 0;
				}
			}
		}
		else {
			Sprite.PlayAnim(2);//Stop Flying
			thisTransform.position = new Vector3(thisTransform.position.x, YInicial, thisTransform.position.z);
			audio.Stop();
			ChangeState(Idle, 1f);
		}
	}
	
	public override void Attack() {
		
		if (initialising) {
			
			thisTransform.position = new Vector3(thisTransform.position.x, YInicial, thisTransform.position.z);

			RaycastHit hit;
			// little pre-check so we only shoot if we are facing the exact direction of Clippoxs
			if (Physics.Raycast(thisTransform.position, Vector3.right * -1, out hit, 4.0f, mask)) {
				if (hit.transform.tag == "Clippox") {// clipox is behind me
					// Both branches turn the enemy left, whatever its previous facing.
					if (MirandoDerecha) {
						thisTransform.eulerAngles = new Vector3(0, 0, 0);
						MirandoDerecha = false;
					}
					else {
						thisTransform.eulerAngles = new Vector3(0, 0, 0);	
						MirandoDerecha = false;
					}
					Sprite.PlayAnim(3);
					// Random.Range with integer bounds excludes the upper bound, so this yields 0
					// or 1 and picks one of the two attack sounds.
					int random = UnityEngine.Random.Range(0,2);
					
					if (random == 0) {
						UPSound.PlayOneShot(Ataque1,VolumenEfectos);
					}
					else {
						UPSound.PlayOneShot(Ataque2,VolumenEfectos);
					}
					Ataques++;
					// Each successful attack deals 1 to Clippox and increments Ataques; only this
					// left-side branch plays an attack sound.
					ClippoxS.RecibirGolpe(1);	
					ChangeState(EsperarEntreAtaques , 0.7f);
				}
				else
					ChangeState(Idle, 1f);
			}
			else if (Physics.Raycast(thisTransform.position, Vector3.right, out hit,  5.0f, mask)) {
				if (hit.transform.tag == "Clippox") {// clipox is infront of me
					if (MirandoDerecha) {
						thisTransform.eulerAngles = new Vector3(0, 180, 0);
						MirandoDerecha = true;
					}
					else {
						thisTransform.eulerAngles = new Vector3(0, 180, 0);
						MirandoDerecha = true;
					}
					Sprite.PlayAnim(3);
					Ataques++;
					ClippoxS.RecibirGolpe(1);	
					ChangeState(EsperarEntreAtaques , 0.7f);
				}
				else
					ChangeState(Idle, 1f);
			}
			else
				ChangeState(Idle, 1f);//Si no le detecta al lado para atacar

		}
		
	}
	
	public void Furioso() {
		
		if (initialising) {
			// Si el clippox esta cerca llorando
			RaycastHit hit;
			// Because && binds tighter than ||, VieneDeTrigger alone is enough to enter. The right
			// ray is cast only if the left one hits nothing, and the tag test applies to whichever
			// ray produced the hit.
			if (((Physics.Raycast(thisTransform.position, Vector3.right * -1, out hit, 7.0f, mask)) || (Physics.Raycast(thisTransform.position, Vector3.right, out hit,  7.0f, mask)))
				&& hit.transform.tag == "Clippox" || (VieneDeTrigger)) {
				VieneDeTrigger = false;
				thisTransform.position = new Vector3(thisTransform.position.x, YInicial, thisTransform.position.z);
				Sprite.PlayAnim(10);
				int LanzamientoInt = -23;
				
				UPSound.PlayOneShot(Reposo,VolumenEfectos,thisTransform.position);
				
				// The -23 initial value is always overwritten: -22 when Clippox is to the right,
				// -21 otherwise.
				if (thisTransform.position.x < Clippox.position.x)
					LanzamientoInt = -22;
				else
					LanzamientoInt = -21;
				
				ClippoxS.RecibirGolpeLanzar(LanzamientoInt);
			}
			else
				ChangeState(Idle, 2f);
		}
		
		if (TimeScale > 1) {
			Sprite.StopAnim();
			ChangeState(Attack, 2f);
		}
		
	}
	
	public void Lanzazo() {//Si el ataque de Clippox le esta haciendo efecto
		// A hit while frozen by the magic kills the enemy outright.
		if (Congelado)//Si le golpea mientras esta con hielo
			ChangeState(Die, 0.5f);
		else {
			// Integer Random.Range(1,5) yields 1 to 4, one for each hit sound.
			int random = UnityEngine.Random.Range(1,5);
			
			if (random == 1)
				UPSound.PlayOneShot(Golpe1,VolumenEfectos);
			else if (random == 2)
				UPSound.PlayOneShot(Golpe2,VolumenEfectos);
			else if (random == 3)
				UPSound.PlayOneShot(Golpe3,VolumenEfectos);
			else if (random == 4)
				UPSound.PlayOneShot(Golpe4,VolumenEfectos);
			
			thisTransform.position = new Vector3(thisTransform.position.x, YInicial, thisTransform.position.z);
			
			
			// With no landed attacks, rnd of 8 or 9 (2 in 10) sends it Furioso. Worked example for
			// defences: hits one to three raise NumeroDefensas to 3, and the fourth sees 3 > 2,
			// resets it and goes Furioso.
			int rnd = UnityEngine.Random.Range(0, 10);
			if ((Ataques == 0 && rnd >= 8) || (NumeroDefensas > 2)) {
				NumeroDefensas = 0;
				ChangeState(Furioso, 1f);
			}
			else if (stateAction != Furioso) {
				NumeroDefensas++;
			//Si no esta en la posicion donde se hace daÃ±o con el escudo, va a esa animacion.
				if (Sprite.CurAnimIndex != 8) {
					// A hit during flight first lands the enemy and stops the flight audio.
					if (stateAction != VolarDerecha && stateAction != VolarIzquierda)
						ChangeState(EstadoLanzazo, 0.5f);
					else {
						thisTransform.position = new Vector3(thisTransform.position.x, YInicial, thisTransform.position.z);
						audio.Stop();
						Sprite.PlayAnim(2);//Stop Flying
						ChangeState(EstadoLanzazo, 0.5f);
					}
				}
				//Si esta en su posicion donde se hace daÃ±o, le va a hacer daÃ±o
				else {
					Sprite.PlayAnim(4);
					Vidas--;//Le quita vida
					
					//Si se quedo sin vidas
					if (Vidas <= 0) {
						ChangeState(Die, 0.6f);
					}
				}
			}
		}
	}
	
	void EsperarEntreAtaques() {
		if (TimeScale > 1) {
			// rndm is 0 to 9 times Ataques and must exceed 10. One attack can never trigger
			// Furioso. With two attacks, rndm of 6 to 9 (4 in 10) does; with three, 4 to 9 (6 in
			// 10).
			int rndm =  UnityEngine.Random.Range(0, 10);
			rndm *=Ataques;
			if(rndm > 10){
				Ataques = 0;
				ChangeState(Furioso, 1f);
			}
			else
				ChangeState(Idle, 1f);
		}
	}
	
	public override void EstadoLanzazo() {
		
		//Si se active el defender
		if (initialising) {
			// The life is taken once, on entering the state; afterwards the state falls back to
			// Attack.
			Sprite.PlayAnim(4);
			Vidas--;//Le quita vida
			
			//Si se quedo sin vidas
			if (Vidas <= 0) {
				ChangeState(Die, 0.6f);
			}
		}
		
		if (TimeScale > 1) {
			Sprite.StopAnim();
			ChangeState(Attack, 2f);
		}
		
	}
	
	public void Rayo() {
		// A ray hit always kills: RayStunned freezes on the hurt frame and then sets Vidas to 0.
		ChangeState(RayStunned, 2f);
	}
	
	public override void RayStunned() {
		
		if (initialising) {
			Sprite.PlayAnim(4);
			Sprite.PauseAnim();
		}
		
		if (TimeScale > 1) {
			Vidas = 0;
			ChangeState(Die, 0.6f);
		}
		
	}
	
	public override void Hielo() {
		// Hielo does nothing on its own; OnResumeMagic is what moves the enemy out of it.
		if (initialising) {}
	}
	
	public override void Die() {
		
		if (initialising) {
			// Moves 2 units along Z while the death animation plays.
			thisTransform.position = new Vector3(thisTransform.position.x, thisTransform.position.y, thisTransform.position.z - 2);
			Sprite.PlayAnim(5);
			if (Congelado)
				UPSound.PlayOneShot(MuerteHielo,VolumenEfectos);
			else
				UPSound.PlayOneShot(Muerte,VolumenEfectos);
			audio.Stop();
		}

		if (TimeScale > 1) {
			//Grava que murio!
			GameSaveSystem.SaveObjectState(thisTransform.parent.name, SaveObject.States.Died);
			Destroy(gameObject);
		}
		
	}
	#endregion
	
	#region Colliders
	
	void OnTriggerEnter(Collider col) {
		// Ignored while already Furioso, so standing inside the trigger does not restart the
		// state.
		if (col.tag == "Clippox" && (stateAction != Furioso)) {
			VieneDeTrigger = true;
			thisTransform.position = new Vector3(thisTransform.position.x, YInicial, thisTransform.position.z);
			ChangeState(Furioso, 1f);
			audio.Stop();
		}
	}

	#endregion
}
