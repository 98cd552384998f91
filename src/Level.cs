using UnityEngine;

public class Level : MonoBehaviour {

    void OnGUI()
    {
        // Label starts 50 px from the right edge, so longer scene names run off screen.
        GUI.Label(new Rect(Screen.width - 50, 10, 200, 30), Application.loadedLevelName);
    }
}
