using UnityEngine;

/// <summary>
/// The player, Clippox: life and mana, hits and throws, pickups, the HUD, the level flow and the
/// scripted input. It lives on the object named and tagged "Clippox" and is kept across level
/// loads; the scripts that leave a world destroy it themselves.
/// Throw codes: an odd code means the player is left of the source and is thrown left, an even
/// code that it is right of it and is thrown right. The tens give the strength (1x enemies, 2x
/// bosses, 3x arrows, 5x blades and spikes). A negative code only repels: same direction, no damage.
/// </summary>
public class CharacterMaster : BaseAI
{
	public delegate void ClippoxEvent();

	/// <summary>
	/// Raised once when the player runs out of life.
	/// </summary>
	public static ClippoxEvent OnClippoxDie;
	/// <summary>
	/// Raised when the freezing spell is cast; the enemies freeze.
	/// </summary>
	public static ClippoxEvent OnPauseMagic;
	/// <summary>
	/// Raised when the freezing spell ends; the enemies go on.
	/// </summary>
	public static ClippoxEvent OnResumeMagic;
	/// <summary>
	/// Raised when the player leaves the level flow, that is when its object is destroyed.
	/// </summary>
	public static ClippoxEvent OnExit;

	/// <summary>
	/// True while the interface is hidden (HideG until ShowG); Teleport shows no button then.
	/// </summary>
	public static bool OnlyHideInterface;

	/// <summary>
	/// True hides the HUD that the player, the bosses and the puzzle draw.
	/// </summary>
	public bool HideGUI;

	public int VidaMaxima = 5;
	public int ManaMaxima = 5;
	/// <summary>
	/// Current life; it starts full.
	/// </summary>
	public int Vida;
	/// <summary>
	/// Current mana; it starts full.
	/// </summary>
	public int Mana;
	public int VidaPorBola = 1;
	public int EnergiaPorBola = 1;

	public float VelocidadAndar = 5f;
	public float TiempoLanzado = 0.5f;
	public float TiempoMuerto = 2f;

	/// <summary>
	/// True once the player has entered the old man's sector in this level.
	/// </summary>
	public bool SectorDelViejo;

	private Rigidbody thisRigidbody;
	private bool EstaMuerto { get { return stateAction == Muerto; } }
	private bool EntradaFalsa;
	// 0 none, 1 walks left, 2 walks right; the other buttons are only held.
	private int Boton;

	private void Awake()
	{
		DontDestroyOnLoad(gameObject);
		thisRigidbody = rigidbody;
		if (thisRigidbody == null)
		{
			thisRigidbody = gameObject.AddComponent<Rigidbody>();
		}
		Vida = VidaMaxima;
		Mana = ManaMaxima;
		ChangeState(Normal, 0);
	}

	private void Update()
	{
		if (!EntradaFalsa)
		{
			Boton = BotonReal();
		}
		stateAction();
	}

	private void OnDestroy()
	{
		OnlyHideInterface = false;
		if (OnExit != null)
		{
			OnExit();
		}
	}

	private void OnGUI()
	{
		if (!HideGUI)
		{
			GUI.Label(new Rect(10, 10, 150, 25), "Vida " + Vida + "/" + VidaMaxima);
			GUI.Label(new Rect(10, 35, 150, 25), "Mana " + Mana + "/" + ManaMaxima);
		}
	}

	//Estados

	/// <summary>
	/// Walks with the held button; a body going down is falling.
	/// </summary>
	private void Normal()
	{
		Andar();
		if (thisRigidbody.velocity.y < 0)
		{
			ChangeState(Cayendo, 0);
		}
	}

	/// <summary>
	/// Falling: walks as in Normal until the body no longer goes down.
	/// </summary>
	private void Cayendo()
	{
		Andar();
		if (thisRigidbody.velocity.y >= 0)
		{
			ChangeState(Normal, 0);
		}
	}

	// Button 1 walks left, 2 right, anything else stands still.
	private void Andar()
	{
		float direccion = 0;
		if (Boton == 1)
		{
			direccion = -1;
		}
		else if (Boton == 2)
		{
			direccion = 1;
		}
		thisRigidbody.velocity = new Vector3(direccion * VelocidadAndar, thisRigidbody.velocity.y, thisRigidbody.velocity.z);
	}

	/// <summary>
	/// Flies with the velocity of the throw; after its timer the player stops and walks again.
	/// </summary>
	private void HitThrowState()
	{
		if (TimeScale > 1)
		{
			StopVelocity();
			ChangeState(Normal, 0);
		}
	}

	/// <summary>
	/// Dead: still until its timer ends (the enemies park meanwhile), then full life again and the
	/// level starts over.
	/// </summary>
	private void Muerto()
	{
		if (initialising)
		{
			StopVelocity();
		}
		if (TimeScale > 1)
		{
			Revivir();
			Application.LoadLevel(Application.loadedLevel);
		}
	}

	//Golpes

	/// <summary>
	/// Takes that much life, with no throw. Ignored while thrown or dead.
	/// </summary>
	public void RecibirGolpe(int danio)
	{
		if (EstaMuerto || stateAction == HitThrowState)
		{
			return;
		}
		QuitarVida(danio);
	}

	/// <summary>
	/// An enemy's hit: takes 1 life and throws the player the way the code names (odd left, even
	/// right; negative only repels).
	/// </summary>
	public void RecibirGolpeLanzar(int codigo)
	{
		Lanzar(codigo, false);
	}

	/// <summary>
	/// A blade's hit (51 left, 52 right): takes 1 life and throws the player up and away.
	/// </summary>
	public void RecibirGolpeLanzarCuchillas(int codigo)
	{
		Lanzar(codigo, false);
	}

	/// <summary>
	/// An arrow's hit (31 left, 32 right): takes 1 life and throws the player a little.
	/// </summary>
	public void RecibirFlechazo(int codigo)
	{
		Lanzar(codigo, false);
	}

	/// <summary>
	/// A hit that also lands while the player is being thrown: takes 1 life and throws it the way
	/// the code names (1, odd: left).
	/// </summary>
	public void RecibirGolpeIgnorarEscudo(int codigo)
	{
		Lanzar(codigo, true);
	}

	/// <summary>
	/// A lightning strike: takes 1 life and throws the player straight up.
	/// </summary>
	public void RayoLanzar()
	{
		if (EstaMuerto || stateAction == HitThrowState)
		{
			return;
		}
		if (QuitarVida(1))
		{
			Empujar(new Vector3(0, 8f, 0));
		}
	}

	/// <summary>
	/// The Gaspa boss's blow (the boss stands right of the player): takes 1 life and throws the
	/// player to the left, as code 21.
	/// </summary>
	public void GaspaLanzar()
	{
		Lanzar(21, false);
	}

	/// <summary>
	/// Touching the Gaspa boss: takes 1 life and throws the player to the left, as code 21.
	/// </summary>
	public void GaspaLanzarProteccion()
	{
		Lanzar(21, false);
	}

	private void Lanzar(int codigo, bool ignorarProteccion)
	{
		if (EstaMuerto || (stateAction == HitThrowState && !ignorarProteccion))
		{
			return;
		}
		int tipo = Mathf.Abs(codigo);
		// A negative code repels without harm.
		if (codigo > 0 && !QuitarVida(1))
		{
			return;
		}
		float lado = tipo % 2 == 1 ? -1f : 1f;
		Vector2 fuerza;
		switch (tipo / 10)
		{
			case 2: fuerza = new Vector2(9f, 6f); break;
			case 3: fuerza = new Vector2(4f, 2f); break;
			case 5: fuerza = new Vector2(5f, 8f); break;
			default: fuerza = new Vector2(6f, 4f); break;
		}
		Empujar(new Vector3(lado * fuerza.x, fuerza.y, 0));
	}

	private void Empujar(Vector3 velocidad)
	{
		thisRigidbody.velocity = velocidad;
		ChangeState(HitThrowState, TiempoLanzado);
	}

	/// <summary>
	/// Takes the life; at none the player dies. Returns whether it is still alive.
	/// </summary>
	private bool QuitarVida(int danio)
	{
		Vida = Mathf.Max(Vida - danio, 0);
		if (Vida == 0)
		{
			Morir();
			return false;
		}
		return true;
	}

	private void Morir()
	{
		if (EstaMuerto)
		{
			return;
		}
		ChangeState(Muerto, TiempoMuerto);
		if (OnClippoxDie != null)
		{
			OnClippoxDie();
		}
	}

	private void Revivir()
	{
		Vida = VidaMaxima;
		ChangeState(Normal, 0);
	}

	//Vida y mana

	/// <summary>
	/// True when life is at its maximum.
	/// </summary>
	public bool IsLifeFull()
	{
		return Vida >= VidaMaxima;
	}

	/// <summary>
	/// True when mana is at its maximum.
	/// </summary>
	public bool IsManaFull()
	{
		return Mana >= ManaMaxima;
	}

	/// <summary>
	/// Life pickup: adds VidaPorBola, up to the maximum.
	/// </summary>
	public void RecogerVida()
	{
		if (!EstaMuerto)
		{
			Vida = Mathf.Min(Vida + VidaPorBola, VidaMaxima);
		}
	}

	/// <summary>
	/// Mana pickup: adds EnergiaPorBola, up to the maximum.
	/// </summary>
	public void RecogerEnergia()
	{
		Mana = Mathf.Min(Mana + EnergiaPorBola, ManaMaxima);
	}

	/// <summary>
	/// Removes up to that much mana and returns what it removed (0 when there is none).
	/// </summary>
	public int QuitarMana(int cantidad)
	{
		int quitado = Mathf.Clamp(cantidad, 0, Mana);
		Mana -= quitado;
		return quitado;
	}

	/// <summary>
	/// Stops the player where it is; the state does not change.
	/// </summary>
	public void StopVelocity()
	{
		thisRigidbody.velocity = Vector3.zero;
	}

	//Interfaz

	/// <summary>
	/// Hides the HUD.
	/// </summary>
	public void HideG()
	{
		HideGUI = true;
		OnlyHideInterface = true;
	}

	/// <summary>
	/// Shows the HUD again.
	/// </summary>
	public void ShowG()
	{
		HideGUI = false;
		OnlyHideInterface = false;
	}

	//Niveles

	/// <summary>
	/// Sent on each level's start: back to the normal state, still, and the level's saved object
	/// states applied.
	/// </summary>
	public void LevelJump()
	{
		if (EstaMuerto)
		{
			Revivir();
		}
		ChangeState(Normal, 0);
		StopVelocity();
		SectorDelViejo = false;
		GameSaveSystem.LoadLevel(Application.loadedLevel);
	}

	/// <summary>
	/// Moves the player to the current spawn point, SpawnPointSystem.spawnPoints[currPoint].
	/// </summary>
	public void SetSpawnPoint()
	{
		Vector3[] puntos = SpawnPointSystem.spawnPoints;
		int punto = SpawnPointSystem.currPoint;
		if (puntos != null && punto >= 0 && punto < puntos.Length)
		{
			transform.position = puntos[punto];
			StopVelocity();
		}
	}

	/// <summary>
	/// The player is in the old man's sector: remembered in SectorDelViejo until the next level.
	/// </summary>
	public void SectorViejo()
	{
		SectorDelViejo = true;
	}

	/// <summary>
	/// After a teleport: the normal state, with no velocity.
	/// </summary>
	public void ResetBlocks()
	{
		if (!EstaMuerto)
		{
			ChangeState(Normal, 0);
		}
		StopVelocity();
	}

	//Entrada

	/// <summary>
	/// Scripted input: the button held this frame (0 none, 1 walks left, 2 walks right) in place
	/// of the real input, until EndFakedInput.
	/// </summary>
	public void OnFakedInput(int button)
	{
		EntradaFalsa = true;
		Boton = button;
	}

	/// <summary>
	/// Ends the scripted input: back to the real input.
	/// </summary>
	public void EndFakedInput()
	{
		EntradaFalsa = false;
		Boton = 0;
	}

	// The scene's on-screen buttons, found again after a level load destroys them.
	private InputSystem pantalla;

	// The keys, or the scene's on-screen hold buttons: 0 walks left, 1 right.
	private int BotonReal()
	{
		if (pantalla == null)
		{
			pantalla = (InputSystem)FindObjectOfType(typeof(InputSystem));
		}
		if (Input.GetKey(KeyCode.LeftArrow) || Input.GetKey(KeyCode.A) || (pantalla != null && pantalla.ButtonsHold[0].Active))
		{
			return 1;
		}
		if (Input.GetKey(KeyCode.RightArrow) || Input.GetKey(KeyCode.D) || (pantalla != null && pantalla.ButtonsHold[1].Active))
		{
			return 2;
		}
		return 0;
	}
}
