/*
 * Starts the boss's roar chain when this object starts.
 */
using UnityEngine;

public class RugidoInicial : MonoBehaviour {

	public ArtranacaIA ArtranaJefe;
	
	void Start () 
	{
		ArtranaJefe.Rugir();
	}
}
