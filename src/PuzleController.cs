using UnityEngine;

/// <summary>
/// Counts collected gems and draws three gem icons at the top right of the screen. Each SetActive
/// call adds one gem, and from three onward it activates the totem. OnGUI draws slot i as collected
/// when i is below the count, at one of three sizes chosen by screen width. Nothing is drawn while
/// the character's HideGUI is set or ShowGui is off. SavedAsActive and HideGemsGui both detach
/// Visual and destroy this object; HideGemsGui also saves the object as deactivated.
/// </summary>
public class PuzleController : MonoBehaviour {
    public Totem totem;
    public Texture2D PiezaRecogida;
    public Texture2D PiezaNoRecogida;
    CharacterMaster Clippox;
    private int Actives;
    public Transform Visual;
    private bool Saved;
    private bool ShowGui = true;

    public void SetActive()
    {
        Actives += 1;
        // The comparison is >=, so every call after the third calls totem.Active again.
        if (Actives >= 3)
        {
            totem.Active();
        }
    }
    public void SavedAsActive()
    {
        Saved = true;
        ShowGui = false;
        // Visual is detached first, so it is not destroyed along with this object.
        Visual.parent = null;
        Destroy(gameObject);
    }
    public void HideGemsGui()
    {
        ShowGui = false;
        Visual.parent = null;
        Destroy(gameObject);
        // This still runs because Destroy takes effect only at the end of the frame.
        GameSaveSystem.SaveObjectState(transform.name, SaveObject.States.DESACTIVATE);
    }
	void Start ()
    {
        GameObject ClippoxObj = GameObject.Find("Clippox");
        // Requires an object named Clippox with a CharacterMaster to exist when Start runs; OnGUI
        // reads it on every pass.
        Clippox = ClippoxObj.GetComponent<CharacterMaster>();
	}
	
	// Update is called once per frame
	void Update () {
	}

    void OnGUI()
    {
        if (!Clippox.HideGUI && ShowGui)
        {
            //HD
            for (int i = 0; i < 3;i++ )
            {
                // With Actives at 1, slot 0 is drawn as collected and slots 1 and 2 as not
                // collected.
                if (Actives <= i)
                {
                    if (Screen.width > 1800)
                    {
                        // Above 1800 px wide, icons are 86 px and spaced 100 px apart, starting at
                        // 340 px from the right edge; narrower screens halve or quarter these
                        // sizes. At 2048 px wide, slot 2 is drawn at x = 2048 - 340 + 200 = 1908.
                        GUI.DrawTexture(new Rect(Screen.width - 340 + (i * 100), 20, 86, 86), PiezaNoRecogida);
                    }
                    else if (Screen.width > 480)
                    {
                        GUI.DrawTexture(new Rect(Screen.width - 170 + (i * 50), 10, 43, 43), PiezaNoRecogida);
                    }
                    else
                    {
                        GUI.DrawTexture(new Rect(Screen.width - 85 + (i * 25), 5, 21.5f, 21.5f), PiezaNoRecogida);
                    }
                }
                else
                {
                    if (Screen.width > 1800)
                    {
                        GUI.DrawTexture(new Rect(Screen.width - 340 + (i * 100), 20, 86, 86), PiezaRecogida);
                    }
                    else if (Screen.width > 480)
                    {
                        GUI.DrawTexture(new Rect(Screen.width - 170 + (i * 50), 10, 43, 43), PiezaRecogida);
                    }
                    else
                    {
                        GUI.DrawTexture(new Rect(Screen.width - 85 + (i * 25), 5, 21.5f, 21.5f), PiezaRecogida);
                    }
                }
            }
        }
    }
}
