using UnityEngine;

/// <summary>
/// Behaviour without logic.
/// </summary>
public class BonusBack : MonoBehaviour {
	
	
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
