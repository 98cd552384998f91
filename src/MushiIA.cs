/*
 * Drives a walking enemy as a timed state machine: each state method is stored through
 * ChangeState, and Update calls it once per frame while the enemy is visible or out of Idle.
 * States chain by calling ChangeState themselves, so the usual path is Idle (with the odd Rest)
 * into Stop, then Attack, then an impact and a rest, and back to Stop. Spear hits arrive through
 * Lanzazo and lightning through Rayo. Ice magic from CharacterMaster moves the enemy into Hielo
 * and back to Idle. Pause events only freeze or resume the sprite animation.
 */
using UnityEngine;

public class MushiIA : Enemy {

    private const float VolumenEfectos = 0.6f;
    private const float VolumenBostezo = 0.9f;
	
    public float Velocidad;
	public float VelocidadCorrer;						// Esta es la velocidad multiplicada por la velocidad de correr
	public bool AndandoDerecha;							// Mira hacia la derecha o la izquierda?
	public float TiempoEntreGiro;						// Controla el tiempo entre giro y giros

	//Variables de las bolas dadas
	public GameObject BolaMana;
	public GameObject BolaVida;
	/// <summary>
	/// Each drop flag is set the first time its ball spawns, so each ball drops at most once per
	/// enemy.
	/// </summary>
	private bool BolaVidaDejada;
	private bool BolaManaDejada;

	//Sonidos
	public AudioClip Impacto1;
	public AudioClip Impacto2;
	public AudioClip Impacto3;
	public AudioClip Impacto4;
	public AudioClip Danio1;
	public AudioClip Danio2;
	public AudioClip Danio3;
	public AudioClip Rugido;
	public AudioClip RugidoCerdo;
	public AudioClip Muerte;
	public AudioClip MuerteHielo;

    /// <summary>
    /// Cached in Start so Update can check isVisible every frame.
    /// </summary>
    private Renderer thisRenderer;

    void Start() {
        Startb();

        BuscarClippox();

        AndandoDerecha = true;
        // Replaces any inspector value; Idle reads this as the time of the last right-blocked
        // turn.
        TiempoEntreGiro = 10.0f;
        ChangeState(Idle, 2.0f);

		// Pause, Resume events
		PauseManager.OnGamePause += OnGamePause;
		PauseManager.OnGameResume += OnGameResume;
		
		CharacterMaster.OnPauseMagic += OnPauseMagic;
		CharacterMaster.OnResumeMagic += OnResumeMagic;

        thisRenderer = renderer;

        // EstadoLanzazo takes one life per hit and dies at zero, so the fourth counted hit kills.
        Vidas = 4; //Pongo su vida a 4 para que aguante 4 impactos de lanza
	}

	/// <summary>
	/// Removes the same four handlers Start added, so the static events keep no reference to a
	/// disabled enemy.
	/// </summary>
	void OnDisable ()
	{
		PauseManager.OnGamePause -= OnGamePause;
		PauseManager.OnGameResume -= OnGameResume;
		
		CharacterMaster.OnPauseMagic -= OnPauseMagic;
		CharacterMaster.OnResumeMagic -= OnResumeMagic;
	}

	void OnGamePause ()
	{
		Sprite.PauseAnim ();
	}

	void OnGameResume ()
	{
		Sprite.UnpauseAnim ();
	}

	void OnPauseMagic ()
	{
		Sprite.PlayAnim(5);
		ChangeState(Hielo, 4.0f);
		Congelado = true;
	}

	void OnResumeMagic ()
	{
		Congelado = false;
		ChangeState(Idle, 2.0f);
        if (ParticulasHieloRerefencia != null)
            Destroy(ParticulasHieloRerefencia);
	}

	/// <summary>
	/// Holds the frozen pose; nothing here changes state, so only OnResumeMagic brings the enemy
	/// back to Idle.
	/// </summary>
	override public void Hielo ()
	{
		if (initialising) {
			
		}
	}

    void Update()
    {
        if (PauseManager.Pause)
            return;
        
        // An off-screen enemy in Idle is not updated at all, while any other state keeps running
        // off-screen.
        if(thisRenderer.isVisible || stateAction != Idle)
        {
            StateName = stateAction.Method.Name;
            // States dereference ClippoxS and Clippox, so no state runs until the player has been
            // found.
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

	override public void Die()
	{
		if (initialising)
		{
			
			audio.Stop();

			thisTransform.position = new Vector3(thisTransform.position.x,thisTransform.position.y,thisTransform.position.z-2);

			Sprite.PlayAnim(3);
			// Congelado picks the ice death sound when the enemy is killed while frozen.
			if(Congelado)
			{
				UPSound.PlayOneShot(MuerteHielo, VolumenEfectos);
			}
			else
			{
				UPSound.PlayOneShot(Muerte, VolumenEfectos);
			}

            if (ParticulasHieloRerefencia != null)
                Destroy(ParticulasHieloRerefencia);
		}
		if(TimeScale > 1.0f)
		{
			// Marks this object as dead in the save before destroying it, once the Die state's
			// time is up.
			GameSaveSystem.SaveObjectState(thisTransform.name, SaveObject.States.Dead);
			Destroy(gameObject);
		}
	}
	
	override public void Attack()
	{
		if (initialising)
		{
			// The enemy turns to face the player once on entry, and the charge then keeps that
			// direction.
			if(Clippox.position.x > thisTransform.position.x){
				thisTransform.eulerAngles = new Vector3(0,0,0);
				AndandoDerecha = true;
			}else{
				thisTransform.eulerAngles = new Vector3(0,180,0);
				AndandoDerecha = false;
			}

			Sprite.PlayAnim(4);
		}

		RaycastHit hit;
		if(AndandoDerecha){
			// Runs until a 3-unit ray ahead hits something. A player hit starts the impact state,
			// and any other obstacle sends the enemy back to Idle.
			if(!Physics.Raycast(thisTransform.position, Vector3.right, out hit, 3))
			{
				thisTransform.Translate(thisTransform.right * Time.deltaTime * Velocidad * VelocidadCorrer);
			}
			else
			{
				if(hit.transform.tag == "Clippox")
				{
					audio.Stop();
					ChangeState(AtaqueImpactoDerecha, 0.2f);
				}else {
					audio.Stop();
					ChangeState(Idle, 2.0f);
				}
			}
		} else {
			if(!Physics.Raycast(thisTransform.position, Vector3.right * -1, out hit, 3))
			{
				thisTransform.Translate(thisTransform.right * -1 * Time.deltaTime * Velocidad * VelocidadCorrer);
			}
			else
			{
				if(hit.transform.tag == "Clippox")
				{
					audio.Stop();
					ChangeState(AtaqueImpactoIzquierda, 0.2f);
				}else {
					audio.Stop();
					ChangeState(Idle, 2.0f);
				}
			}
		}
        
	}
	
	public void AtaqueImpactoDerecha()
	{
		if (initialising)
		{
			Sprite.PlayAnim(0);
			UPSound.PlayOneShot(Rugido, VolumenEfectos);
		}
		if(TimeScale > 1.0f)
		{
			ClippoxS.RecibirGolpeLanzar(14);
			ChangeState(DescansarAtaque, 1.0f);
		}
	}
	
	public void AtaqueImpactoIzquierda()
	{
		if (initialising)
		{
			Sprite.PlayAnim(0);
			UPSound.PlayOneShot(Rugido, VolumenEfectos);
		}
		if(TimeScale > 1.0f)
		{
			ClippoxS.RecibirGolpeLanzar(13);
			ChangeState(DescansarAtaque, 1.0f);
		}
	}
	
	public void DescansarAtaque()
	{
		if(TimeScale > 1.0f)
		{
			ChangeState(Stop, 1.0f);
		}
	}
	
	/// <summary>
	/// Looks 10 units to both sides. Seeing the player on either side starts Attack. If nothing is
	/// to the right, it goes to Idle. If only the left is clear, it steps left and goes to Idle. If
	/// both sides are blocked by other objects, it stays in Stop and tests again on the next frame.
	/// </summary>
	public void Stop()
	{
		RaycastHit hit;
		if(Physics.Raycast(thisTransform.position, Vector3.right, out hit, 10) && hit.transform.tag == "Clippox"){
			ChangeState(Attack, 4.0f);
		}else if(Physics.Raycast(thisTransform.position, Vector3.right * -1, out hit, 10) && hit.transform.tag == "Clippox"){
			ChangeState(Attack, 4.0f);
		}else{
			if(!Physics.Raycast(thisTransform.position, Vector3.right, 10)){
				ChangeState(Idle, 2.0f);
			}else{
				if(!Physics.Raycast(thisTransform.position, Vector3.right * -1, 10)){
					thisTransform.Translate(thisTransform.right * -1 * Time.deltaTime * Velocidad);
					ChangeState(Idle, 2.0f);
				}
			}
		}
	}
	
	public void Rest()
	{
		if (initialising)
		{
			// The yawn is played at the enemy's position with linear rolloff between 35 and 55
			// units, unlike the other sounds.
			UPSound.PlayOneShot(RugidoCerdo, VolumenBostezo, thisTransform.position, AudioRolloffMode.Linear, 35f, 55f);
			Sprite.PlayAnim(0);
		}
		if(TimeScale > 1.0f)
		{
			ChangeState(Idle, 2.0f);
		}
	}
	
	override public void Idle()
	{
		if (initialising)
		{
			Sprite.PlayAnim(2);
		}
		if(AndandoDerecha){
			if(!Physics.Raycast(thisTransform.position, Vector3.right, 3)){
				thisTransform.Translate(thisTransform.right * Time.deltaTime * Velocidad);
				if(TimeScale > 1.0f)
				{
					// Range(0, 7) gives 0 to 6, so each time the Idle timer runs out there is a 1
					// in 7 chance of resting; otherwise Idle restarts with 3 seconds.
					int RandomAction = Random.Range(0, 7);
					if(RandomAction == 5)
					{
						ChangeState(Rest, 1.0f);
					}else{
						ChangeState(Idle, 3.0f);
					}	
				}
			}else{
				thisTransform.eulerAngles = new Vector3(0,180,0);
				AndandoDerecha = !AndandoDerecha;
				// Stores when the enemy last turned away from a wall on its right, for the
				// boxed-in test below.
				TiempoEntreGiro = Time.time;
			}
		} else {
			if(!Physics.Raycast(thisTransform.position, Vector3.right * -1, 3)){
				thisTransform.Translate(thisTransform.right * -1 * Time.deltaTime * Velocidad);
				if(TimeScale > 1.0f)
				{
					int RandomAction = Random.Range(0, 7);
					if(RandomAction == 5)
					{
						ChangeState(Rest, 1.0f);
					}else{
						ChangeState(Idle, 3.0f);
					}	
				}
			} else {
					thisTransform.eulerAngles = new Vector3(0,0,0);
					AndandoDerecha = !AndandoDerecha;
				// A left wall within 1 second of a right-wall turn means the enemy is boxed in, so
				// it stops for 5 seconds. Because Start sets this to 10, any left-wall turn before
				// Time.time reaches 11 also counts.
				if(TiempoEntreGiro + 1.0f > Time.time){
					Sprite.PlayAnim (0);
					ChangeState(Stop, 5.0f);
				}
			}
		}
	}
	
	public void Correr()
	{
		if (initialising)
		{
			// The running loop starts on entry and is stopped when the run ends against an
			// obstacle.
			audio.Play();
			Sprite.PlayAnim(4);
		}
		if(AndandoDerecha){
			if(!Physics.Raycast(thisTransform.position, Vector3.right, 3)){
				thisTransform.Translate(thisTransform.right * Time.deltaTime * Velocidad * VelocidadCorrer);
			}else{
				audio.Stop();
				ChangeState(Stop, 1.0f);
			}
		} else {
			if(!Physics.Raycast(thisTransform.position, Vector3.right * -1, 3)){
				thisTransform.Translate(thisTransform.right * -1 * Time.deltaTime * Velocidad * VelocidadCorrer);
			}else{
				audio.Stop();
				ChangeState(Stop, 1.0f);
			}
		}
	}
		
	public void Lanzazo()
	{
		if (Congelado)
		{
			// A frozen enemy dies from any spear hit, whatever lives remain.
			ChangeState(Die, 0.5f);
		}
		else
		{
			audio.Stop();
			// Range(1, 5) returns 1 to 4, so one of the four impact clips always plays.
			int Random = UnityEngine.Random.Range(1,5);
			if(Random == 1)
			{
				UPSound.PlayOneShot(Impacto1, VolumenEfectos);
			}else if(Random == 2)
			{
				UPSound.PlayOneShot(Impacto2, VolumenEfectos);
			}else if(Random == 3)
			{
				UPSound.PlayOneShot(Impacto3, VolumenEfectos);
			}else if(Random == 4)
			{
				UPSound.PlayOneShot(Impacto4, VolumenEfectos);
			}
			// Hits taken while dying, already hurt, or attacking play a sound but cost no life,
			// because Vidas only drops in EstadoLanzazo.
			if(stateAction != Die && stateAction != EstadoLanzazo && stateAction != AtaqueImpactoDerecha && stateAction != AtaqueImpactoIzquierda && stateAction != Attack){
				ChangeState(EstadoLanzazo, 0.5f);
			}
		}
	}
	
	override public void EstadoLanzazo()
	{
		if(initialising)
		{
			Sprite.PlayAnim(1);

			// Range(1, 4) gives 1 to 3, with 3 falling through to Danio3.
			int Random = UnityEngine.Random.Range(1,4);
			if(Random == 1)
			{
				UPSound.PlayOneShot(Danio1, VolumenEfectos);
			}else if(Random == 2){
				UPSound.PlayOneShot(Danio2, VolumenEfectos);
			}else{
				UPSound.PlayOneShot(Danio3, VolumenEfectos);
			}

			Random = UnityEngine.Random.Range(1,5);
			if(Random == 1)
			{
				UPSound.PlayOneShot(Impacto1, VolumenEfectos);
			}else if(Random == 2)
				{
					UPSound.PlayOneShot(Impacto2, VolumenEfectos);
				}else if(Random == 3)
					{
						UPSound.PlayOneShot(Impacto3, VolumenEfectos);
					}else{
						UPSound.PlayOneShot(Impacto4, VolumenEfectos);
					}

			Vidas--;
			
			if(Vidas <= 0)
			{
				ChangeState(Die, 0.5f);   //Morimos si nos quedamos sin vidas
			}
			else if(UnityEngine.Random.Range(0,2)>=1 && BolaManaDejada == false)
			{
				BolaManaDejada = true;
				GameObject BolaManaReferenciilla =(GameObject) Instantiate(BolaMana, thisTransform.position, Quaternion.identity);
				BolaManaReferenciilla.transform.name = "NOSAVE";
			}
			else if(UnityEngine.Random.Range(0,2)>=1 && BolaVidaDejada == false)
			{
				BolaVidaDejada = true;
				GameObject BolaVidaReferenciilla = (GameObject)Instantiate(BolaVida, thisTransform.position, Quaternion.identity);
				BolaVidaReferenciilla.transform.name = "NOSAVE";
			}	
				
		}

		if(TimeScale > 1.0f)
		{
			if(Congelado){
				ChangeState(Hielo, 2.0f);
			}else{
				// After the hurt animation the enemy runs off in its current direction.
				ChangeState(Correr, 2.0f);
			}
		}
	}
	
	public void Rayo()
	{
		audio.Stop();
		ChangeState(RayStunned, 2.0f);
    }

    override public void RayStunned()
    {
        if (initialising)
        {
            Sprite.PlayAnim(1);
        }
        if (TimeScale > 1.0f)
        {
            // Lightning kills outright after the stun, whatever Vidas held.
            Vidas = 0;
            ChangeState(Die, 0.5f);
        }
    }

	void OnTriggerEnter(Collider col)
	{
		if(col.transform.tag == "Clippox"){
			audio.Stop();
			// Touching the player triggers the impact toward the player's side, even in states
			// that would otherwise keep going.
			if(Clippox.position.x < thisTransform.position.x)
			{
				ChangeState(AtaqueImpactoIzquierda, 0.2f);
			}else{
				ChangeState(AtaqueImpactoDerecha, 0.2f);
			}
		}
	}
}
