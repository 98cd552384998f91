/*
 * Minigame runner that moves along its right axis and loses a life on each obstacle it fails to
 * smash. Its speed ramps from 20% of Velocidad up to full, through three animation stages. An
 * obstacle is destroyed only if the GUI button was pressed inside the preceding PreObstaculo
 * trigger and the runner is still inside it when the Obstaculo is hit. Leaving that trigger clears
 * both flags. Pause events pause and resume the sprite animation.
 */
using UnityEngine;

public class MushiRace : BaseAI {

	public float Velocidad;
	public int Vidas=3;
	public Texture2D[] LifeBars;
	Texture2D CurrentLifeTexture;
	int VidasInicial;

	float VelocidadBase;
	int EstadoVelocidad;//0 Normal 1 Medio 2 Super Medio
	float Aceleracion;

	public PackedSprite Sprite;

	Transform thisTransform;

	bool HitMoment;
	bool ButtonPressed;
	
	Texture2D Boton;
	public Texture2D BotonApagado;
	public Texture2D BotonEncendido;
	
	public GUIStyle estilo;

	// Use this for initialization
	void Start () {
    
    PauseManager.OnGamePause += OnGamePause;
    PauseManager.OnGameResume += OnGameResume;
    
		thisTransform = transform;
		VelocidadBase = Velocidad;
		Velocidad = Velocidad * 0.2f;
		// Acceleration is 20% of the base speed per second. With base 10, speed starts at 2,
		// passes 5 after 1.5 s (stage 1, animation 2) and reaches 10 after 4 s (stage 2, clamped,
		// animation 0).
		Aceleracion = VelocidadBase * 0.2f;
		Boton = BotonApagado;
		VidasInicial = Vidas;
		
		//Estado 2 Segundos de aceleracion
		ChangeState(Correr,2);
		
	}
	
  void OnDisable()
  {
    PauseManager.OnGamePause -= OnGamePause;
    PauseManager.OnGameResume -= OnGameResume;
  }
  
  void OnGamePause( ) {
    Sprite.PauseAnim( );
  }
  
  void OnGameResume( ) {
    Sprite.UnpauseAnim( );
  }

	// Update is called once per frame
	void Update () {
    
    if (!PauseManager.Pause)
		{
		  stateAction();
		}
	}
	
	public void Correr()
	{
		if (initialising)
		{
			if (EstadoVelocidad==0)
			{
				Sprite.PlayAnim(1);
			}
			else if (EstadoVelocidad==1)
			{
				Sprite.PlayAnim(2);
			}
			else
			{
				Sprite.PlayAnim(0);
			}
		}
		if (Velocidad<VelocidadBase)
		{
			Velocidad += Aceleracion*Time.deltaTime;
			if ((EstadoVelocidad==0)&&(Velocidad>VelocidadBase*0.5f)&&(Velocidad!=VelocidadBase))
			{
				EstadoVelocidad=1;
				ChangeState(Correr,2);
			}
			else if ((Velocidad>=VelocidadBase)&&(EstadoVelocidad==1))
			{
				EstadoVelocidad = 2;
				Velocidad = VelocidadBase;
				ChangeState(Correr,2);
			}
		}
		thisTransform.Translate(thisTransform.right*Time.deltaTime*Velocidad);	
	}
	
	public void Golpe()
	{
		Vidas--;
		
		if (Vidas<=0)
		{
			Application.LoadLevel(Application.loadedLevelName);
		}
	}
	
	void OnTriggerEnter(Collider col)
	{
		if (col.tag=="PreObstaculo")
		{
			Boton = BotonEncendido;
			HitMoment = true;
		}
		else if (col.tag=="Enemigo")
		{
			col.gameObject.SendMessage("Fire");	
		}
		else if (col.tag=="Obstaculo")
		{
			if ((ButtonPressed)&&(HitMoment))
			{
				Destroy(col.transform.gameObject);
			}
			else
			{
			 	Golpe();
			}	
		}
	}
	
	void OnTriggerExit(Collider col)
	{
		if (col.tag=="PreObstaculo")
		{
			HitMoment = false;
			ButtonPressed = false;
			Boton = BotonApagado;
		}
	}
	
	void OnGUI()
	{
		// LifeBars is indexed by the remaining lives, so it needs an entry for every value from 0
		// up to the starting Vidas.
		CurrentLifeTexture = LifeBars[Vidas];
		GUI.DrawTexture(new Rect(5,5,200,40),CurrentLifeTexture);
		
		if (GUI.Button(new Rect(Screen.width-265,Screen.height-155,154,154),Boton,estilo))
		{
			//Boton presionado
			if (HitMoment)
			{
				ButtonPressed = true;			
			}
		}
	}
	
	
}
