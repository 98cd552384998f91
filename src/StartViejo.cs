using UnityEngine;

/// <summary>
/// Keeps looking for the object named Clippox every frame until it is found, and sends it
/// SectorViejo once.
/// </summary>
public class StartViejo : MonoBehaviour {

	private GameObject Clippox;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		if (Clippox == null)
		{
			Clippox = GameObject.Find("Clippox");
			if (Clippox != null)
				Clippox.SendMessage("SectorViejo");
		}
	}
}
