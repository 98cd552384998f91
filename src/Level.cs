/*
 * Draws the current scene name in a 200 by 30 label at the top-right corner on every GUI pass.
 */
using UnityEngine;

public class Level : MonoBehaviour {

    void OnGUI()
    {
        GUI.Label(new Rect(Screen.width - 200, 10, 200, 30), Application.loadedLevelName);
    }
}
