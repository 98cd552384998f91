using UnityEngine;

public class PlayIntro : MonoBehaviour {

    /// <summary>
    /// Exposes a playVid flag, true by default. Awake and Update are empty.
    /// </summary>
    public bool playVid = true;
	// Use this for initialization
	void Awake () {
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
