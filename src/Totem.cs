using UnityEngine;

/// <summary>
/// Shows an action button while an object tagged Clippox is inside the trigger and the totem has
/// been activated, and starts the minigame when the button is pressed. Entering the trigger tweens
/// ButtonIncrease from 0 to the button height over 0.2 s, sliding the button up from the bottom
/// edge. Leaving tweens it back down and clears ClippoxInside when the tween completes. A touch
/// that begins inside the button, or the P key, hides the character's GUI, activates Minigame
/// recursively and clears Actived.
/// </summary>
public class Totem : MonoBehaviour  {
    private CharacterMaster Master;
    public GameObject Minigame;
    private bool Actived;
    private bool ClippoxInside;
    private float ButtonStartPosition;
    private float ButtonIncrease;

    public Texture2D Button;
    [HideInInspector]public GUIStyle Style;
    private float VariacioniPad;

    public void Open()
    {
        Debug.Log("OPEN DOOR");
    }
    public void Active()
    {
        Actived = true;
    }
    public void NoActive()
    {
        Actived = false;
    }
	void Start ()
    {
        if (Screen.width > 960)
        {
         
            // On screens wider than 960 px the button shifts 200 px left of centre; otherwise the
            // offset stays 0.
            VariacioniPad = 200;
        }

        if (Screen.width > 1800)
        {
            Button = Resources.Load("PreMenuHD/Action") as Texture2D;
        }


        GameObject ClippoxObj = GameObject.Find("Clippox");
        Master = ClippoxObj.GetComponent<CharacterMaster>();

        ButtonIncrease = 0;
        // The bottom edge is captured once at Start, so a later resize does not move it.
        ButtonStartPosition = Screen.height;

	}
    private void OnPositionUpdate(float UpdateValue)
    {
        ButtonIncrease = UpdateValue;
    }
    private void guiOut()
    {
        ClippoxInside = false;
    }
	// Update is called once per frame
	void Update ()
    {
            // Touch y counts up from the bottom while GUI y counts down from the top. This rect
            // therefore covers the box OnGUI draws at Screen.height - ButtonIncrease; 480 wide or
            // less it is the half-size box.
            Rect ButtonRect = new Rect(Screen.width * 0.5f - Button.width * 0.5f - VariacioniPad, ButtonIncrease - Button.height, Button.width, Button.height);
            if (Screen.width <= 480)
                ButtonRect = new Rect(Screen.width * 0.5f - Button.width * 0.25f - VariacioniPad, ButtonIncrease * 0.5f - Button.height, Button.width * 0.5f, Button.height);
        if (Actived && ClippoxInside)
        {
            for (int i = 0; i < Input.touchCount; i++)
            {
                // Because && binds tighter than ||, the P key alone triggers the minigame.
                // However, it is only checked inside this loop, so at least one touch must be
                // present.
                if ((Input.touches[i].phase == TouchPhase.Began) && ButtonRect.Contains(Input.touches[i].position) || Input.GetKeyDown(KeyCode.P))
                {
                    Master.SendMessage("HideG");
                    Minigame.SetActiveRecursively(true);
                    // Clearing Actived hides the button and blocks further presses until Active is
                    // called again.
                    Actived = false;
                }
            }
        }
	}

    void OnGUI()
    {

        if (Actived && ClippoxInside)
        {
               if(Screen.width > 480)
               {
                   // At full rise the box's top sits one button height above the bottom edge. For
                   // example, on a 768-px-high screen with a 128-px button, y = 640.
                   GUI.Box(new Rect(Screen.width * 0.5f - Button.width * 0.5f - VariacioniPad, ButtonStartPosition - ButtonIncrease, Button.width, Button.height), Button, Style);

               }else
               {
                   // The narrow layout rises only half as far, so with a 128-px button on a
                   // 768-px-high screen y = 704 and the lower half stays off screen.
                   GUI.Box(new Rect(Screen.width * 0.5f - Button.width * 0.25f - VariacioniPad, ButtonStartPosition - (ButtonIncrease * 0.5f), Button.width * 0.5f, Button.height), Button, Style);
               }
               
                
               
        }
        
    }
    void OnTriggerEnter(Collider col)
    {
      //If Collides with Clippox
      if (col.tag == "Clippox")
      {
          ClippoxInside = true;
          // iTween calls OnPositionUpdate with each intermediate value, which drives the slide in
          // both Update and OnGUI.
          iTween.ValueTo(gameObject, iTween.Hash("from", 0.0f, "to", Button.height, "time", 0.2f, "onupdate", "OnPositionUpdate"));

      }
           
    }
    void OnTriggerExit(Collider col)
    {
      //If Collides with Clippox
      if (col.tag == "Clippox")
      {
          // ClippoxInside stays true until this tween completes, so the button can still be
          // pressed while it slides away.
          iTween.ValueTo(gameObject, iTween.Hash("from", Button.height, "to", 0.0f, "time", 0.2f, "onupdate", "OnPositionUpdate","oncomplete","guiOut"));        
      }
           
    }
}
