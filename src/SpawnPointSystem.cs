using UnityEngine;

public class SpawnPointSystem : MonoBehaviour
{
	public Transform[] spawnObjects;
	public static Vector3[] spawnPoints;

	public static int currPoint =0;
	public static int currPart =0;

	public static bool CharacterInPosition=false;

	private GameObject charVar;

	float TimeSinceAwake;

	/// <summary>
	/// Searches again whenever the cached reference is null or destroyed.
	/// </summary>
	GameObject character
	{
		get
		{
			if(charVar == null)
			{
				charVar = GameObject.Find("Clippox");
			}
			return charVar;
		}
	}


	void Awake ()
	{
		CharacterInPosition = false;

		TimeSinceAwake = Time.time;
		
		// Cargar el personaje si no está presente
		GameObject Char;
		
		Char = GameObject.Find("Clippox");
		if (!Char)
		{
			// El personaje es cargado desde el caché de recursos por que es mucho más rápido que buscarlo desde el HDD
			Char = (GameObject) Resources.Load("Clippox");
			Char = (GameObject) Object.Instantiate(Char);
			Char.name = "Clippox";
			Char.SendMessage("LevelJump");
			charVar = Char;
		}
		else
		{
			Char.SendMessage("LevelJump");
		}

		spawnPoints = new Vector3[spawnObjects.Length];
		
		// Descripción: Si el personaje va avanzando, se conserva la posición de inicio
		// y si retrocede, se usa el auxiliar del spawn siguiente como salida
		// esto nos ayuda a poder colocar un spawn en el spawn que estamos usando actualmente
		// y así usar como mínimo dos spawn por nivel, uno al principio y uno al centro.

		for (int i=0;i<spawnPoints.Length;i++)
		{
			spawnPoints[i] = spawnObjects[i].position;
		}
		
		// currPart is static, so it still holds the previous scene's index. Entering an equal or
		// higher index starts at the first spawn, and a lower one starts at the last.
		if (Application.loadedLevel >= currPart)
		{
			currPoint=0;
			currPart=Application.loadedLevel;
		}
		else
		{
			currPoint=spawnObjects.Length -1;
			currPart=Application.loadedLevel;
		}
		
		// spawnPoints and currPoint must already be set when this message is sent.
		character.SendMessage("SetSpawnPoint");
		
		CharacterMaster.OnExit += OnExit;
	}


	void OnDisable ()
	{
		CharacterMaster.OnExit -= OnExit;
	}

	
	void OnExit()
	{
		// With currPart at zero, the next scene entered counts as moving forward.
		currPart = 0;
		currPoint = 0;
	}
	void Update()
	{
		// Becomes true half a second after this scene's Awake.
		if (Time.time > TimeSinceAwake + 0.5f)
		{
			CharacterInPosition = true;
		}
	}
}
