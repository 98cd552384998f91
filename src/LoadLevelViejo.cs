using UnityEngine;

public class LoadLevelViejo : MonoBehaviour {
    public int LevelToLoad;

	// Use this for initialization
	void Start () {
        // Passes the numeric LevelToLoad to GameSaveSystem as soon as the scene starts.
        GameSaveSystem.LoadLevel(LevelToLoad);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
