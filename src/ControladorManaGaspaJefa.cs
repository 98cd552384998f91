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
	/// A new mana object is made at this position only while ManaInstanciado is set.
	/// </summary>
	public void Regenerar()
	{
		if (ManaInstanciado != null)
		{
			Instantiate(InstanciaMana, transform.position, Quaternion.identity);
		}
	}

}
