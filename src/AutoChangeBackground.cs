/*
 * On screens wider than 1050 px, replaces this renderer's texture at Awake with an HD version
 * loaded from Resources.
 */
using UnityEngine;

public class AutoChangeBackground : MonoBehaviour {

    public bool EsViejo;
	// Use this for initialization

    void Awake()
    {
        if (Screen.width > 1050)
        {
            if (EsViejo)
            {
                renderer.material.mainTexture = (Texture2D)Resources.Load("SectoresHD/Viejo");
            }
            else
            {
                // The path is built from the first character of the scene name and the current
                // texture name plus "HD". For example, scene "S2" with texture "Fondo" loads
                // "SectoresHD/S/FondoHD".
                renderer.material.mainTexture = (Texture2D)Resources.Load("SectoresHD/" + Application.loadedLevelName[0] + "/" + renderer.material.mainTexture.name + "HD");
            }
        }

    }
	void Update ()
    {
	    
	}
}
