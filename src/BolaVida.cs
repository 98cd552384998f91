/*
 * Implements a life pickup. The player takes it only when their life is not full.
 */
using UnityEngine;

public class BolaVida : MonoBehaviour 
{
	public GameObject ParticlePoint;

	private void Awake()
	{
		ParticlePoint.active = false;
	}
	// Use this for initialization
	void Start () 
	{
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}
	
	private void OnTriggerEnter(Collider col) 
	{
		if (col.tag == "Clippox")
		{
			CharacterMaster Clippox = (CharacterMaster)col.gameObject.GetComponent("CharacterMaster");

			if (!Clippox.IsLifeFull())
			{
				if (this.gameObject.name != "NOSAVE")
					GameSaveSystem.SaveObjectState(transform.parent.gameObject.name, SaveObject.States.MUERTO);

				col.gameObject.SendMessage("RecogerVida");
				ParticlePoint.active = true;
				Destroy(gameObject);
			}
		}
	}
}
