/*
 * Implements an energy pickup. The player takes it only when their mana is not full. Another
 * collider tagged BolaMinijuego gets an Energy message each time it enters, and the ball stays.
 */
using UnityEngine;

public class BolaEnergia : MonoBehaviour 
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
			// At full mana nothing happens and the ball stays in place for a later pass.
			if (!Clippox.IsManaFull())
			{
				if (this.gameObject.name != "NOSAVE")
					GameSaveSystem.SaveObjectState(gameObject.name, SaveObject.States.MUERTO);

				col.gameObject.SendMessage("RecogerEnergia");
				ParticlePoint.active = true;
				Destroy(gameObject);
			}
		}
		else if (col.tag == "BolaMinijuego")
		{
			col.gameObject.SendMessage("Energy");
		}
	}
}
