/*
 * Drives a platform that swings on its z axis between a lowered floor at 0 degrees and a raised
 * wall at -90 or 90 degrees, using iTween rotations. Open and Close start the 0.7 second swing and
 * play the sound. iTween then calls Completed, which swaps Child between the "Suelo" and "Pared"
 * tag and layer, toggles Block, records or clears the save entry under the parent's name, and
 * flips Opened.
 */
using UnityEngine;

public class PlatformMove : MonoBehaviour
{
	public GameObject Child;
	public GameObject Block;
	public bool isLeft = false;
	Transform thisTransform;
	[HideInInspector]
	public bool Opened = false;

	public bool StartDown = false;


	public AudioClip Plataforma;
	
	void Awake()
	{
		thisTransform = transform;
	}
	
	void Start()
	{
		if(StartDown==true)
		{
			Opened = true;
			gameObject.transform.eulerAngles = new Vector3(0, 0, 0);
			Child.tag = "Suelo";
			Child.layer = LayerMask.NameToLayer("Suelo");
			Block.active = false;
		}
	}
	
	void Update()
	{
		if(isLeft)
		{
			// Unity reports -90 as 270, so a left platform swinging back up toward 0 passes 350
			// about ten degrees early, and the floor is enabled then, before Completed runs.
			if ((thisTransform.eulerAngles.z > 350) && (!Opened))
			{
				Child.tag = "Suelo";
				Child.layer = LayerMask.NameToLayer("Suelo");
				Block.active = false;
			}
		}
		if (!isLeft)
		{
			if ((thisTransform.eulerAngles.z < 10) && (!Opened))
			{
				Child.tag = "Suelo";
				Child.layer = LayerMask.NameToLayer("Suelo");
				Block.active = false;
			}
		}
	}

	public void Open()
	{
		iTween.RotateTo(gameObject, iTween.Hash("rotation", new Vector3(0, 0, 0), "time", 0.7f, "oncomplete", "Completed"));
				
		UPSound.PlayOneShot(Plataforma, 0.6f, thisTransform.position, AudioRolloffMode.Linear, 30f, 70f);
	}

	public void Close()
	{
		UPSound.PlayOneShot(Plataforma, 0.6f, thisTransform.position, AudioRolloffMode.Linear, 30f, 70f);

		if (isLeft)
		{
			iTween.RotateTo(gameObject, iTween.Hash("rotation", new Vector3(0, 0, -90), "time", 0.7f, "oncomplete", "Completed"));
		}
		else
		{
			iTween.RotateTo(gameObject, iTween.Hash("rotation", new Vector3(0, 0, 90), "time", 0.7f, "oncomplete", "Completed"));
		}
	}
	
	
	/// <summary>
	/// Opened still holds the state from before this swing, so true means the platform has just
	/// closed.
	/// </summary>
	void Completed()
	{
		if (Opened)
		{
			Block.active=true;
			Child.tag = "Pared";
			Child.layer = LayerMask.NameToLayer("Pared");
			
			GameSaveSystem.UnSaveObject(gameObject.transform.parent.name);
		}
		else
		{
			Child.tag = "Suelo";
			Child.layer = LayerMask.NameToLayer("Suelo");
			
			GameSaveSystem.SaveObjectState(gameObject.transform.parent.name, SaveObject.States.OPEN);
		}
		
		Opened =! Opened;
	}
	
	public void SavedAsActive()
	{
		Opened = true;
		gameObject.transform.eulerAngles = new Vector3(0, 0, 0);
		Child.tag = "Suelo";
		Child.layer = LayerMask.NameToLayer("Suelo");
		Block.active = false;
	}
}
