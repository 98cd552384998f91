/*
 * Drives a patrolling enemy as a state machine: each state is a method that the `Enemy` base class
 * runs through `stateAction`, and each state moves on by calling `ChangeState` with the next
 * method and a float. The enemy walks between `LimiteIzquierda` and `LimiteDerecha`, casting rays
 * on `VisibleLayer` to find the object tagged "Clippox" or nearby obstacles. On sight it goes
 * through Cargar, Attack and GolpePatinando, which pushes the character through
 * `RecibirGolpeLanzar`. Hits arrive through `Lanzazo` and `Rayo`. Static pause and freeze events
 * switch the sprite and state, and a coroutine toggles the `Ojos` objects.
 */
using UnityEngine;
using System.Collections;

public class AITapla : Enemy {

	#region Variables
	private const float VolumenEfectos = 0.6f;
	public float Velocidad;
	public float VelocidadCorrer;
	/// <summary>
	/// Largest distance along x, from where Recular began, that the enemy backs away before it
	/// charges again.
	/// </summary>
	public float EspacioRecular = 10;
	/// <summary>
	/// Largest distance along x, from where GolpePatinando began, that the slide may cover before
	/// it gives up.
	/// </summary>
	public float EspacioPatinar = 1;
	float EspacioRecularInicial;
	float EspacioPatinarInicial;
	public LayerMask VisibleLayer;
	public GameObject[] Ojos;
	/// <summary>
	/// Travel direction shared by every state; true is paired with a y rotation of 180 and false
	/// with 0, and each turn sets both together.
	/// </summary>
	bool DireccionDerecha = false;
	/// <summary>
	/// Counts damaging hits since the last back-off; Lanzazo resets it when it starts Recular.
	/// </summary>
	int GolpesAcumulados = 0;
	/// <summary>
	/// Only their x positions are read, as the ends of patrol, attack and back-off movement.
	/// </summary>
	public Transform LimiteIzquierda;
	public Transform LimiteDerecha;
	public AudioClip Cascavel;
	public AudioClip Enviste;
	public AudioClip Golpe1;
	public AudioClip Golpe2;
	public AudioClip Golpe3;
	public AudioClip Golpe4;
	public AudioClip Muerte;
	public AudioClip MuerteHielo;
	#endregion

	#region Core
	// Use this for initialization
	void Start () {
		Startb ();
		// Assumes an object named "Clippox" exists at start; its controller and transform are
		// cached for every state and trigger below.
		GameObject toObj = GameObject.Find ("Clippox");
		ClippoxS = (CharacterMaster)toObj.GetComponent ("CharacterMaster");
		Clippox = (Transform)toObj.GetComponent ("Transform");

		ChangeState (new StateFunc (ComprobarIzquierda), 2f);
		
		// These are static events, so OnDisable must remove the same handlers or the events would
		// keep calling into this enemy after it is gone.
		PauseManager.OnGamePause += OnGamePause;
		PauseManager.OnGameResume += OnGameResume;
		CharacterMaster.OnPauseMagic += OnPauseMagic;
		CharacterMaster.OnResumeMagic += OnResumeMagic;
		// Started once here; ControlOjos restarts itself after each run.
		StartCoroutine("ControlOjos");

		// Six damaging hits are needed; Lanzazo only lowers this on two of every three accepted
		// hits.
		Vidas = 6;
	}

	void OnDisable () {
		PauseManager.OnGamePause -= OnGamePause;
		PauseManager.OnGameResume -= OnGameResume;
		CharacterMaster.OnPauseMagic -= OnPauseMagic;
		CharacterMaster.OnResumeMagic -= OnResumeMagic;
	}

	void OnGamePause () {
		Sprite.PauseAnim ();
	}

	void OnGameResume () {
		Sprite.UnpauseAnim ();   
	}
	
	/// <summary>
	/// Freezing plays animation 7 and sets `Congelado`, which makes Lanzazo kill at once, makes Die
	/// use the ice sound and makes OnTriggerEnter ignore contact.
	/// </summary>
	void OnPauseMagic () {
		audio.Stop ();
		Sprite.PlayAnim (7);
		ChangeState (new StateFunc (Hielo), 4.0f);
		Congelado = true;
	}

	/// <summary>
	/// Thawing always returns to Idle, whatever state was running before the freeze.
	/// </summary>
	void OnResumeMagic () {
		Congelado = false;
		ChangeState (new StateFunc (Idle), 2.0f);
		if (ParticulasHieloRerefencia != null)
			Destroy (ParticulasHieloRerefencia);
	}

	/// <summary>
	/// Has no transition of its own, so within this class the enemy only leaves it through
	/// OnResumeMagic, Lanzazo or Rayo.
	/// </summary>
	public override void Hielo () {
		if (initialising)
		{
		}
	}

	// Update is called once per frame
	void Update () {
		if (!PauseManager.Pause) {
			// Records the running state's method name every unpaused frame; until the character
			// controller is found, BuscarClippox runs instead of any state.
			StateName = stateAction.Method.Name;
			
			if (ClippoxS)
				stateAction ();
			else {
				BuscarClippox();
			}
		}
	}

	/// <summary>
	/// Shows animation 0 and plays the rattle sound, then, once `TimeScale` passes 1, looks ahead
	/// in the current direction.
	/// </summary>
	public override void Idle() {
		if (initialising) {
			audio.Stop ();
			Sprite.StopAnim ();
			Sprite.PlayAnim (0);
			UPSound.PlayOneShot(Cascavel, VolumenEfectos, thisTransform.position, AudioRolloffMode.Linear, 30.0f, 40.0f);
		}
		
		// Every timed state uses this same test; states without it, such as Andar and Attack, run
		// until their own checks change state.
		if (TimeScale > 1.0f) {
			if (DireccionDerecha)
				ChangeState (new StateFunc (ComprobarDerecha), 1.0f);
			else
				ChangeState (new StateFunc (ComprobarIzquierda), 1.0f);
		}
	}
	
	
	/// <summary>
	/// The rattle and idle animation start only after `TimeScale` passes 1, so the enemy first
	/// pauses in whatever pose the attack left.
	/// </summary>
	public void IdlePostAtaque () {
		if (initialising)
		{
		}
		
		if (TimeScale > 1.0f) {
			audio.Stop ();
			Sprite.StopAnim ();
			Sprite.PlayAnim (0);
			UPSound.PlayOneShot(Cascavel, VolumenEfectos, thisTransform.position, AudioRolloffMode.Linear, 40.0f, 60.0f);
			ChangeState (new StateFunc (IdlePostAtaque2), 1.0f);
		}
	}
	
	
	/// <summary>
	/// Turns the enemy around after an attack, so it walks off away from where it charged.
	/// </summary>
	public void IdlePostAtaque2 () {
		if (TimeScale > 1.0f) {
			DireccionDerecha = !DireccionDerecha;
			
			if (DireccionDerecha)
				thisTransform.eulerAngles = new Vector3 (0.0f, 180.0f, 0.0f);
			else
				thisTransform.eulerAngles = new Vector3 (0.0f, 0.0f, 0.0f);

			ChangeState (new StateFunc (Andar), 1.0f);
		}
	}
	
	/// <summary>
	/// One ray of 20 units to the left: the character means charge, a wall farther than 3 units
	/// means walk left, and a closer wall means turn right or look again. With nothing in range it
	/// walks left if it was heading right, otherwise it checks the right side.
	/// </summary>
	void ComprobarIzquierda () {
		if (initialising) {
			audio.Stop ();
			thisTransform.eulerAngles = new Vector3 (0.0f, 0.0f, 0.0f);
		}

		if (TimeScale > 1.0f) {
			RaycastHit hit;
			
			if (Physics.Raycast (thisTransform.position, Vector3.right * -1.0f, out hit, 20.0f, VisibleLayer)) {
				if (hit.transform.tag == "Clippox") {
					thisTransform.eulerAngles = new Vector3 (0.0f, 0.0f, 0.0f);
					ChangeState (new StateFunc (Cargar), 0.50f);
				} else if (!Physics.Raycast (thisTransform.position, Vector3.right * -1.0f, out hit, 3.0f, VisibleLayer)) {
					DireccionDerecha = false;
					thisTransform.eulerAngles = new Vector3 (0.0f, 0.0f, 0.0f);
					ChangeState (new StateFunc (Andar), 2.0f);
				} else if (!DireccionDerecha) {
					DireccionDerecha = true;
					thisTransform.eulerAngles = new Vector3 (0.0f, 180.0f, 0.0f);					
					ChangeState (new StateFunc (Andar), 1.0f);
				} else
					ChangeState (new StateFunc (ComprobarIzquierda), 1.0f);
			} else if (DireccionDerecha) {
				DireccionDerecha = false;
				thisTransform.eulerAngles = new Vector3 (0.0f, 0.0f, 0.0f);
				ChangeState (new StateFunc (Andar), 1.0f);
			} else
				ChangeState (new StateFunc (ComprobarDerecha), 1.0f);
		}
	}
	
	/// <summary>
	/// Mirror of ComprobarIzquierda, with one difference: a close wall while heading left, or an
	/// empty view while already heading right, leads to ComprobarIzquierda.
	/// </summary>
	void ComprobarDerecha () {
		if (initialising) {
			audio.Stop ();
			thisTransform.eulerAngles = new Vector3 (0.0f, 180.0f, 0.0f);
			Sprite.PlayAnim (0);
		}
		
		if (TimeScale > 1.0f) {
			RaycastHit hit;
			
			if (Physics.Raycast (thisTransform.position, Vector3.right, out hit, 20.0f, VisibleLayer)) {
				if (hit.transform.tag == "Clippox") {
					thisTransform.eulerAngles = new Vector3 (0.0f, 180.0f, 0.0f);
					DireccionDerecha = true;
					ChangeState (new StateFunc (Cargar), 0.50f);
				} else if (!Physics.Raycast (thisTransform.position, Vector3.right, out hit, 3.0f, VisibleLayer)) {
					DireccionDerecha = true;
					thisTransform.eulerAngles = new Vector3 (0.0f, 180.0f, 0.0f);
					ChangeState (new StateFunc (Andar), 2.0f);
				} else if (DireccionDerecha) {
					thisTransform.eulerAngles = new Vector3 (0.0f, 0.0f, 0.0f);
					DireccionDerecha = false;
					ChangeState (new StateFunc (Andar), 1.0f);
				} else
					ChangeState (new StateFunc (ComprobarIzquierda), 1.0f);
			} else if (!DireccionDerecha) {
				DireccionDerecha = true;
				thisTransform.eulerAngles = new Vector3 (0.0f, 180.0f, 0.0f);
				ChangeState (new StateFunc (Andar), 1.0f);
			} else
				ChangeState (new StateFunc (ComprobarIzquierda), 1.0f);
		}
	}
	
	void RecuperarGolpe () {
		if (TimeScale > 1.0f) {
			ChangeState (new StateFunc (Andar), 2.0f);
		}
	}
	
	/// <summary>
	/// Walks at `Velocidad` until the character is seen ahead within 20 units, which starts Cargar.
	/// A wall within 3 units or reaching the limit gives a one-in-three chance of Idle and
	/// otherwise turns around.
	/// </summary>
	void Andar () {
		if (initialising) {
			audio.Stop ();
			Sprite.PlayAnim (2);
		}
		
		if (DireccionDerecha) {
			if (thisTransform.position.x < LimiteDerecha.position.x) {
				RaycastHit hit;
				
				// Translate works in local space, so the rotated `right` is rotated again. Facing
				// right at y 180, `right` is (-1,0,0), and local (-1,0,0) maps back to world +x.
				if (!Physics.Raycast (thisTransform.position, Vector3.right, out hit, 20.0f, VisibleLayer))
					thisTransform.Translate (thisTransform.right * Time.deltaTime * Velocidad);
				
				else if (hit.transform.tag == "Clippox") {
					ChangeState (new StateFunc (Cargar), 0.50f);
				} else if (Physics.Raycast (thisTransform.position, Vector3.right, out hit, 3.0f, VisibleLayer)) {
					// `Random.Range(0, 3)` returns 0, 1 or 2, so only the value 2, one time in
					// three, stops to idle.
					if (Random.Range (0, 3) == 2)
						ChangeState (new StateFunc (Idle), 2.0f);
					else {
						DireccionDerecha = false;
						thisTransform.eulerAngles = new Vector3 (0.0f, 0.0f, 0.0f);
					}
				} else
					thisTransform.Translate (thisTransform.right * Time.deltaTime * Velocidad);
			} else {
				if (Random.Range (0, 3) == 2)
					ChangeState (new StateFunc (Idle), 2.0f);
				else {
					DireccionDerecha = false;
					thisTransform.eulerAngles = new Vector3 (0.0f, 0.0f, 0.0f);
				}
			}

			// The rear check runs after the forward logic, so a character within 5 units behind
			// leads to Recular and its `ChangeState` call comes last in this frame.
			RaycastHit hit2;

			if (Physics.Raycast (thisTransform.position, Vector3.right * -1.0f, out hit2, 5.0f, VisibleLayer)) {
				if (hit2.transform.tag == "Clippox") {
					ChangeState (new StateFunc (Recular), 1.0f);
				}
			}
		} else {
			if (thisTransform.position.x > LimiteIzquierda.position.x) {
				RaycastHit hit;
					
				if (!Physics.Raycast (thisTransform.position, Vector3.right * -1.0f, out hit, 20.0f, VisibleLayer))
					thisTransform.Translate (thisTransform.right * -1.0f * Time.deltaTime * Velocidad);
					
				else if (hit.transform.tag == "Clippox") {
					ChangeState (new StateFunc (Cargar), 0.50f);
				} else if (Physics.Raycast (thisTransform.position, Vector3.right * -1.0f, out hit, 3.0f, VisibleLayer)) {
					if (Random.Range (0, 3) == 2)
						ChangeState (new StateFunc (Idle), 2.0f);
					else {
						DireccionDerecha = true;
						thisTransform.eulerAngles = new Vector3 (0.0f, 180.0f, 0.0f);
					}
				} else
					thisTransform.Translate (thisTransform.right * -1.0f * Time.deltaTime * Velocidad);
			} else {
				if (Random.Range (0, 3) == 2)
					ChangeState (new StateFunc(Idle), 2.0f);
				else {
					DireccionDerecha = true;
					thisTransform.eulerAngles = new Vector3 (0.0f, 180.0f, 0.0f);
				}
			}

			RaycastHit hit2;

			if (Physics.Raycast (thisTransform.position, Vector3.right, out hit2, 5.0f, VisibleLayer)) {
				if (hit2.transform.tag == "Clippox")
					ChangeState (new StateFunc (Recular), 1.0f);
			}
		}
	}
	
	/// <summary>
	/// Plays the wind-up animation and holds still until `TimeScale` passes 1, then attacks.
	/// </summary>
	public void Cargar () {
		if (initialising) {
			audio.Stop ();
			Sprite.PlayAnim (5);
		}
		
		if (TimeScale > 1.0f) {
			ChangeState (new StateFunc (Attack), 2.0f);
		}
	}
	
	/// <summary>
	/// Runs at `Velocidad * VelocidadCorrer` while the character stays between the enemy and the
	/// limit ahead. A ray of 5 units that finds the character starts the slide, and one that finds
	/// anything else ends the attack.
	/// </summary>
	public override void Attack () {
		if (initialising) {
			audio.Play ();
			Sprite.PlayAnim (3);
		}

		RaycastHit hit;

		if (DireccionDerecha)  {
			// With the character behind the enemy or past the limit, the charge ends at once.
			if (Clippox.position.x > thisTransform.position.x && Clippox.position.x < LimiteDerecha.position.x) {
				if (!Physics.Raycast (thisTransform.position, Vector3.right, out hit, 5.0f, VisibleLayer)) {
					thisTransform.Translate (thisTransform.right * Time.deltaTime * Velocidad * VelocidadCorrer);
				} else if (hit.transform.tag == "Clippox") {
					audio.Stop ();
					ChangeState (new StateFunc (GolpePatinando), 0.5f);
				} else {
					audio.Stop ();
					Sprite.StopAnim ();
					ChangeState (new StateFunc (IdlePostAtaque), 0.4f);
				}
			} else {
				audio.Stop ();
				Sprite.StopAnim ();
				ChangeState (new StateFunc (IdlePostAtaque), 0.4f);
			}
		} else {
			if (Clippox.position.x < thisTransform.position.x && Clippox.position.x > LimiteIzquierda.position.x) {
				if (!Physics.Raycast (thisTransform.position, Vector3.right * -1.0f, out hit, 5.0f, VisibleLayer)) {
					thisTransform.Translate (thisTransform.right * -1.0f * Time.deltaTime * Velocidad * VelocidadCorrer);
				} else if (hit.transform.tag == "Clippox") {
					audio.Stop ();
					ChangeState(new StateFunc(GolpePatinando), 0.5f);
				} else {
					audio.Stop ();
					Sprite.StopAnim ();
					ChangeState(new StateFunc(IdlePostAtaque), 0.4f);
				}
			} else {
				// Losing the character while charging left goes straight to ComprobarDerecha,
				// while the rightward case goes to IdlePostAtaque.
				audio.Stop ();
				Sprite.StopAnim ();
				ChangeState(new StateFunc(ComprobarDerecha), 0.5f);
			}
		}
	}

	
	/// <summary>
	/// Records the start x, then moves on until the character is within 4 units, which lands the
	/// hit. It also stops if the slide reaches `EspacioPatinar` or nothing lies within 5 units.
	/// </summary>
	public void GolpePatinando () {
		if (initialising) {
			audio.Stop ();
			Sprite.PlayAnim (4);
			EspacioPatinarInicial = thisTransform.position.x;
			Sprite.StopAnim ();
		}

		if (DireccionDerecha) {
			if (Clippox.position.x > thisTransform.position.x) {
				RaycastHit hit;

				if (!Physics.Raycast (thisTransform.position, Vector3.right, out hit, 4.0f, VisibleLayer)) {
					// With `EspacioPatinar` at 1, a slide starting at x = 10 and heading right
					// continues only while x stays below 11.
					if (Mathf.Abs (thisTransform.position.x - EspacioPatinarInicial) < EspacioPatinar && Physics.Raycast (thisTransform.position, Vector3.right, out hit, 5.0f, VisibleLayer)) {
						thisTransform.Translate (thisTransform.right * Time.deltaTime * Velocidad * VelocidadCorrer);
					} else
						ChangeState (new StateFunc (IdlePostAtaque), 0.4f);
				} else if (hit.transform.tag == "Clippox") {
					UPSound.PlayOneShot(Enviste, VolumenEfectos);
					// Passes 24 when sliding right and 23 when sliding left.
					ClippoxS.RecibirGolpeLanzar(24);
					ChangeState (new StateFunc (IdlePostAtaque), 0.4f);
				} else
					ChangeState (new StateFunc (IdlePostAtaque), 0.4f);
			} else {
				ChangeState (new StateFunc (IdlePostAtaque), 0.4f);
			}
		} else {
			if (Clippox.position.x < thisTransform.position.x) {
				RaycastHit hit;
			
				if (!Physics.Raycast (thisTransform.position, Vector3.right * -1.0f, out hit, 4.0f, VisibleLayer)) {
					if (Mathf.Abs (EspacioPatinarInicial - thisTransform.position.x) < EspacioPatinar && Physics.Raycast (thisTransform.position, Vector3.right * -1.0f, out hit, 5.0f, VisibleLayer)) {
						thisTransform.Translate (thisTransform.right * -1.0f * Time.deltaTime * Velocidad * VelocidadCorrer);
					} else
						ChangeState (new StateFunc (IdlePostAtaque), 0.4f);
				} else if (hit.transform.tag == "Clippox") {
					UPSound.PlayOneShot(Enviste, VolumenEfectos);
					ClippoxS.RecibirGolpeLanzar(23);
					ChangeState (new StateFunc (IdlePostAtaque), 0.4f);
				} else
					ChangeState(new StateFunc (IdlePostAtaque), 0.4f);
			} else {
				ChangeState (new StateFunc (IdlePostAtaque), 0.4f);
			}
		}
	}

	/// <summary>
	/// Shifts the enemy 5 units down z and plays the death animation and sound. Once `TimeScale`
	/// passes 1, it saves the object as dead under its name and destroys it.
	/// </summary>
	public override void Die () {
		if (initialising) {
			audio.Stop ();
			thisTransform.position = new Vector3(thisTransform.position.x, thisTransform.position.y, thisTransform.position.z - 5.0f);
			Sprite.PlayAnim (6);
			
			if (Congelado)
				UPSound.PlayOneShot(MuerteHielo, VolumenEfectos);
			else
				UPSound.PlayOneShot(Muerte, VolumenEfectos);
		}
		
		if (TimeScale > 1.0f) {
			// Saving before Destroy records the death under this object's name.
			GameSaveSystem.SaveObjectState (thisTransform.name, SaveObject.States.Dead);
			Destroy (gameObject);
		}
	}
	
	/// <summary>
	/// Handles an incoming hit: while frozen it always kills, and it is ignored during Die,
	/// EstadoLanzazo, Attack, Recular and GolpePatinando.
	/// </summary>
	public void Lanzazo () {
		audio.Stop ();
		
		// The `!=` tests work because delegate equality compares target and method, so a fresh
		// StateFunc equals the running one when both name the same method.
		if (Congelado)
			ChangeState (new StateFunc (Die), 0.50f);
		else if (stateAction != new StateFunc (Die) && stateAction != new StateFunc (EstadoLanzazo) && stateAction != new StateFunc (Attack) && stateAction != new StateFunc (Recular) && stateAction != new StateFunc (GolpePatinando)) {
			// Two hits cost a life each and the third only starts Recular. From 6 lives, hits 1,
			// 2, 4, 5, 7 and 8 deal damage, so the eighth accepted hit kills.
			if (GolpesAcumulados < 2) {
				GolpesAcumulados++;
				Sprite.PlayAnim (1);
				// The integer overload excludes the upper bound, giving 1 to 4, one value per hit
				// clip.
				int rand = Random.Range (1, 5);

				if (rand == 1)
					UPSound.PlayOneShot(Golpe1, VolumenEfectos);
				else if (rand == 2)
					UPSound.PlayOneShot(Golpe2, VolumenEfectos);
				else if (rand == 3)
					UPSound.PlayOneShot(Golpe3, VolumenEfectos);
				else if (rand == 4)
					UPSound.PlayOneShot(Golpe4, VolumenEfectos);

				Vidas--;
			
				if (Vidas <= 0) 
					ChangeState (new StateFunc (Die), 0.50f);
				else
					ChangeState (new StateFunc (EstadoLanzazo), 0.30f);
			} else {
				GolpesAcumulados = 0;
				ChangeState (new StateFunc (Recular), 2.0f);
			}
		}
	}
	
	/// <summary>
	/// After the hurt pause, it goes to Hielo if frozen in the meantime, and otherwise to the
	/// post-attack idle.
	/// </summary>
	public override void EstadoLanzazo () {
		if (TimeScale > 1.0f) {
			if (Congelado) {
				Sprite.StopAnim ();
				ChangeState(new StateFunc (Hielo), 2.0f);
			} else {
				Sprite.StopAnim ();
				ChangeState(new StateFunc (IdlePostAtaque), 0.4f);
			}
		}
	}
	
	/// <summary>
	/// Turns toward the character and backs away from it at `VelocidadCorrer * 3`. It charges again
	/// when a wall lies within 3 units behind, the distance reaches `EspacioRecular`, the limit is
	/// reached or `TimeScale` passes 1.
	/// </summary>
	public void Recular () {
		if (initialising) {
			audio.Stop ();
			Sprite.PlayAnim (2);

			if (Clippox.position.x < thisTransform.position.x) {
				thisTransform.eulerAngles = new Vector3 (0.0f, 0.0f, 0.0f);
				DireccionDerecha = false;
			} else {
				thisTransform.eulerAngles = new Vector3 (0.0f, 180.0f, 0.0f);
				DireccionDerecha = true;
			}
			
			EspacioRecularInicial = thisTransform.position.x;
		}
		
		// Facing left at rotation 0, `right` is (1,0,0), so Translate moves the enemy to world +x,
		// away from the character on its left.
		if (!DireccionDerecha) {
			RaycastHit hit;
			
			if (!Physics.Raycast (thisTransform.position, Vector3.right, out hit, 3.0f, VisibleLayer)) {
				if (Mathf.Abs (thisTransform.position.x - EspacioRecularInicial) < EspacioRecular) {
					if (thisTransform.position.x < LimiteDerecha.position.x) {
						thisTransform.Translate (thisTransform.right * Time.deltaTime * VelocidadCorrer * 3.0f);
					} else
						ChangeState (new StateFunc (Cargar), 0.50f);
				} else
					ChangeState (new StateFunc (Cargar), 0.50f);
			} else
				ChangeState (new StateFunc (Cargar), 0.50f);
		} else {
			RaycastHit hit;
			
			if (!Physics.Raycast (thisTransform.position, Vector3.right * -1.0f, out hit, 3.0f, VisibleLayer)) {
				if (Mathf.Abs (EspacioRecularInicial - thisTransform.position.x) < EspacioRecular) {
					if (thisTransform.position.x > LimiteIzquierda.position.x) {
						thisTransform.Translate (thisTransform.right * -1.0f * Time.deltaTime * VelocidadCorrer * 3.0f);
					} else
						ChangeState (new StateFunc (Cargar), 0.50f);
				} else
					ChangeState (new StateFunc (Cargar), 0.50f);
			} else
				ChangeState (new StateFunc (Cargar), 0.50f);
		}
		
		// Backing away is also limited in time by this test, even when no wall or limit is
		// reached.
		if (TimeScale > 1.0f) {
			ChangeState (new StateFunc (Cargar), 0.5f);
		}
	}
	
	/// <summary>
	/// A ray hit is always fatal: RayStunned shows the hurt animation, then sets `Vidas` to 0 and
	/// dies.
	/// </summary>
	public void Rayo () {
		audio.Stop ();
		ChangeState (new StateFunc (RayStunned), 2.0f);
	}

	public override void RayStunned () {
		if (initialising) {
			Sprite.PlayAnim (1);
		}
		
		if (TimeScale > 1.0f) {
			Vidas = 0;
			ChangeState (new StateFunc (Die), 1.0f);
		}
	}

	/// <summary>
	/// Body contact outside Attack and freeze pushes the character with 15 when it is to the left
	/// and 16 when it is to the right, then resumes walking.
	/// </summary>
	void OnTriggerEnter (Collider col) {
		if (col.tag == "Clippox" && stateAction != new StateFunc (Attack) && !Congelado) {
				if (Clippox.position.x < thisTransform.position.x) {
					UPSound.PlayOneShot(Enviste, VolumenEfectos);
					ClippoxS.RecibirGolpeLanzar (15);
				} else {
					UPSound.PlayOneShot(Enviste, VolumenEfectos);
					ClippoxS.RecibirGolpeLanzar (16);
				}	
			
			if (!Congelado)
				Sprite.PlayAnim (4);
			
			ChangeState (new StateFunc (Andar), 2.0f);
		}
	}
	
	/// <summary>
	/// Every half second, shows the eyes only when the character is more than 20 units away and the
	/// sprite is on animation 0 or 2; it stops updating while `Clippox` is null.
	/// </summary>
	IEnumerator ControlOjos () {
		yield return new WaitForSeconds(0.50f);

		if (Clippox != null) {
			if (Vector3.Distance (thisTransform.position, Clippox.position) > 20.0f && (Sprite.CurAnimIndex == 0 || Sprite.CurAnimIndex == 2)) {
				foreach (GameObject ojo in Ojos)
					ojo.SetActive(true);
			} else {
				foreach (GameObject ojo in Ojos)
					ojo.SetActive(false);
			}
		}

		// Starting a new run by name makes this a repeating check; each run ends after scheduling
		// the next.
		StartCoroutine ("ControlOjos");
	}
	#endregion

}
