using UnityEngine;

public class GuardadoComoActivo : MonoBehaviour {

	public GemaEscena Gema;
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	/// <summary>
	/// Forwards the saved-active restore to the linked gem.
	/// </summary>
	public void SavedAsActive(){
		Gema.SavedAsActive();
	}
}
