/*
 * Saves the three scenes before the current one to disk and records the last loaded level, while a
 * loading plane slides in, spins, slides out and is destroyed. Start saves at once, or waits one
 * second in DelayedSave first when the third character of the scene name is '1'. A one second
 * ValueTo from 5 to 0 moves PlanoCargando down through OnPositionUpdate and then calls Hide.
 * Update then waits until two seconds after StartTime and runs the reverse tween from 0 to 5. When
 * that tween completes it calls Destroy, which removes the plane and this object.
 */
using System.Collections;
using UnityEngine;
#pragma warning disable 1591 	//Disable XMLified comment warnings


public class SaveGame : MonoBehaviour 
{
	
	public Texture2D Button;
	
	public Transform PlanoCargando;
	
	public float Speed = 0f;
	
	[HideInInspector]
	public GUIStyle Style;
	
	float BotonStartPosition;
	
	float ButtonIncrease = 0f;
	
	float StartTime;
	
	bool HideToggle=false;
	
	void Start()
	{
		HideToggle = false;
		BotonStartPosition = PlanoCargando.localPosition.y;
		// Starts the plane 5 units above its rest height, matching the tween's from value so it
		// doesn't jump.
		PlanoCargando.localPosition = new Vector3(PlanoCargando.localPosition.x, BotonStartPosition + 5f, PlanoCargando.localPosition.z);
		
		if (Application.loadedLevelName[2] == '1')
		{
			StartCoroutine("DelayedSave");
		}
		else
		{
			StartTime = Time.time;
			GameSaveSystem.SaveLevelToDisk(Application.loadedLevel - 3);
			GameSaveSystem.SaveLevelToDisk(Application.loadedLevel - 2);
			GameSaveSystem.SaveLevelToDisk(Application.loadedLevel - 1);
			GameSaveSystem.SetLastLoadedLevel();
			
			iTween.ValueTo(gameObject, iTween.Hash("from", 5f, "to", 0f, "time", 1f, "onupdate", "OnPositionUpdate", "oncomplete", "Hide"));
			iTween.RotateAdd(PlanoCargando.gameObject, new Vector3(0f, 0f, Speed * 20), 20);
		}
		
		// On screens wider than 960 pixels the plane is shifted 5 units left in world space.
		if (Screen.width > 960)
		{
			PlanoCargando.position = new Vector3(PlanoCargando.position.x - 5f, PlanoCargando.position.y, PlanoCargando.position.z);
		}
	}
	
	IEnumerator DelayedSave()
	{
		yield return new WaitForSeconds(1);
		
		StartTime = Time.time;
		GameSaveSystem.SaveLevelToDisk(Application.loadedLevel - 3);
		GameSaveSystem.SaveLevelToDisk(Application.loadedLevel - 2);
		GameSaveSystem.SaveLevelToDisk(Application.loadedLevel - 1);
		GameSaveSystem.SetLastLoadedLevel();
		
		iTween.ValueTo(gameObject, iTween.Hash("from", 5f, "to", 0f, "time", 1f, "onupdate", "OnPositionUpdate", "oncomplete", "Hide"));
		iTween.RotateAdd(PlanoCargando.gameObject, new Vector3(0f, 0f, Speed * 20), 20);
	}

	public void Update()
	{
		if (HideToggle)
		{
			if (Time.time > StartTime + 2)
			{
				iTween.ValueTo(gameObject, iTween.Hash("from", 0f, "to", 5f, "time", 1f, "onupdate", "OnPositionUpdate2", "oncomplete", "Destroy"));
				HideToggle=false;
			}
		}
	}
	
	public void Hide()
	{
		HideToggle=true;
	}
	void OnGUI()
	{
	}
	
	void OnPositionUpdate(float UpdateValue)
	{
		ButtonIncrease = UpdateValue;
		PlanoCargando.localPosition = new Vector3(PlanoCargando.localPosition.x, BotonStartPosition + ButtonIncrease, PlanoCargando.localPosition.z);
	}
	
	void OnPositionUpdate2(float UpdateValue2)
	{
		ButtonIncrease = UpdateValue2;
		PlanoCargando.localPosition = new Vector3(PlanoCargando.localPosition.x, BotonStartPosition + ButtonIncrease, PlanoCargando.localPosition.z);
	}
	
	void Destroy()
	{
		Destroy(PlanoCargando.gameObject);
		Destroy(gameObject);
	}
}
