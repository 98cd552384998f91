using UnityEngine;

public class ControladorManaGaspaJefa : MonoBehaviour {

	public GameObject InstanciaMana;
	public GameObject ManaInstanciado;

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}

	/// <summary>
	/// A new mana object is made at this position when there is none, and kept in ManaInstanciado.
	/// </summary>
	public void Regenerar()
	{
		if (ManaInstanciado == null)
		{
			ManaInstanciado = (GameObject) Instantiate(InstanciaMana, transform.position, Quaternion.identity);
		}
	}

}
