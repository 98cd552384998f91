using UnityEngine;

public class NoDestruir : MonoBehaviour {

	// Use this for initialization
	void Start () 
    {
        // Keeps this object across scene loads. A scene containing it again would hold two copies.
        DontDestroyOnLoad(gameObject);
	}
	
	// Update is called once per frame
	void Update () 
    {
	
	}
}
