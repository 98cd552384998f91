using UnityEngine;

[System.Serializable]
public class FakedInput
{
    public string Name;
    /// <summary>
    /// The order of this enum matters: BaseState casts the value to int, so Wait is sent as 0,
    /// Boton1 as 1, and so on up to Boton6 as 6.
    /// </summary>
    public enum Types
    {
        Wait, Boton1, Boton2, Boton3, Boton4, Boton5, Boton6
    }
    public Types Type;
    public float TimePressed;
}



/// <summary>
/// Plays back a scripted list of inputs to the character named Clippox. Each entry's type is sent
/// as a faked input every frame for TimePressed seconds, and then the next entry begins. Playback
/// starts only once Clippox is found and the list is non-empty: either in OnEnable or, failing
/// that, by polling in Update. After the last entry it ends faked input and either destroys itself
/// or fades the camera for 3 seconds and loads LoadLevel.
/// </summary>
public class FakedInputSystem : BaseAI {
    public Texture2D Fade;
    public FakedInput[] Inputs;
    private int Index;
    public string LoadLevel;

    private CharacterMaster Clippox;

	// Use this for initialization
	void OnEnable () 
    {
        GameObject ClippoxObj = GameObject.Find("Clippox");
        if (ClippoxObj != null && Inputs.Length > 0)
        {
            Clippox = ClippoxObj.GetComponent<CharacterMaster>();

            // Index is 0 here, so this times the first entry.
            ChangeState(BaseState, Inputs[Index].TimePressed);
        }
	}
	
	// Update is called once per frame
	void Update () 
    {
        // Runs only if OnEnable did not find the character, so playback never restarts once it has
        // begun.
        if (Clippox == null)
        {
            GameObject ClippoxObj = GameObject.Find("Clippox");
            if (ClippoxObj != null && Inputs.Length > 0)
            {
                Clippox = ClippoxObj.GetComponent<CharacterMaster>();

                ChangeState(BaseState, Inputs[Index].TimePressed);
            }
        }

        if (stateAction != null)
        stateAction();
	}

    void BaseState()
    {
        // The input is sent on every frame of the entry, including the frame on which it ends.
        Clippox.OnFakedInput((int)(Inputs[Index].Type));
        if (TimeScale > 1)
        {
            Index += 1;
            if (Index < Inputs.Length)
            {
                ChangeState(BaseState, Inputs[Index].TimePressed);
            }
            else
            {
                Clippox.EndFakedInput();
                // An empty LoadLevel means there is no scene change; the object just removes
                // itself.
                if (LoadLevel != string.Empty)
                {
                    //El fadeout when you clear a level.
                    ChangeState(FadeAndKill,3);
                }
                else
                {
                    // Clearing the delegate stops further state calls before the deferred destroy
                    // takes effect.
                    stateAction = null;
                    Destroy(gameObject);
                }
            }
        }

    }

    void FadeAndKill()
    {
        if (initialising)
        {
            //Fade Out
            iTween.CameraFadeOrSwapCurrent(Fade, 200);
            iTween.CameraFadeTo(1.0f, 3);

        }

        if (TimeScale > 1)
        {
          Destroy(GameObject.Find("Clippox"));
          Application.LoadLevel(LoadLevel);
          stateAction = null;
          Destroy(gameObject);
        }

    }
}
