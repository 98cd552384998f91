using UnityEngine;

/// <summary>
/// Lets the player trigger a camera move to a focus point through a button that rises while they
/// stand in the trigger. After the camera move, timed states lead to sending Unlock to this
/// GameObject. Base checks touches every frame, while OnGUI draws the same button.
/// PlayVideoAfterTime and MostrarBonus then chain back to Base.
/// </summary>
public class ChangeCameraFocusAndPlayVideo : BaseAIRealTime 
{
	public string Video;
	private CamaraSeguir _camera;
	
	public float FocusTime;
	public float FocusDistance;
	public Transform FocusPoint;
	public Transform FocusPointIPAD;
	public bool AutoFocus = false;
	private bool Focused = false;
	public bool IsBonus = false;
	public Texture2D Button = null;
	[HideInInspector]
	public GUIStyle Style;
	private float ButtonStartPosition;
	private float ButtonIncrease = 0;

	private bool Active = false;
	private float VariacioniPad;
	// Use this for initialization
	void Start()
	{
		// Above 960 pixels, both the drawn button and its touch area shift 200 pixels left of
		// centre.
		if (Screen.width > 960) VariacioniPad = 200;


		if (Screen.width > 1800)
			this.Button = Resources.Load("PreMenuHD/Action") as Texture2D;

		

		ButtonStartPosition = Screen.height;
		_camera = GameObject.Find("CamaraNivel").GetComponent<CamaraSeguir>();

		// Touches are not checked for the first two seconds, until Base becomes the state.
		ChangeState(Base, 2.0f);
	}
	
	// Update is called once per frame
	void Update () 
	{
		if (stateAction != null)
		stateAction();
	}

	void Base() 
	{
		// Touch positions count from the bottom of the screen, so this rectangle is the button
		// drawn in OnGUI, which counts from the top; 480 wide or less it is drawn half size.
		Rect ButtonArea = new Rect(Screen.width * 0.5f - Button.width * 0.5f - VariacioniPad, ButtonIncrease - Button.height, Button.width, Button.height);
		if (Screen.width <= 480)
			ButtonArea = new Rect(Screen.width * 0.5f - Button.width * 0.25f - VariacioniPad, ButtonIncrease * 0.5f - Button.height, Button.width * 0.5f, Button.height);
		
		if (!AutoFocus && !Focused)
		{
			for (int i=0; i<Input.touchCount; ++i) 
			{
				// The && binds tighter than ||, so the P key also counts. Since the check sits
				// inside the touch loop, the key counts only while at least one touch is down. As
				// an example, a 128×64 button fully raised spans touch y 0 to 64; on small screens
				// it rises half as far, spanning -32 to 32.
				if (Input.touches[i].phase == TouchPhase.Began  && ButtonArea.Contains(Input.touches[i].position) || Input.GetKeyDown(KeyCode.P))
				{
					// Wide screens use the iPad focus point when one is set. The light below still
					// follows FocusPoint.
					if (Screen.width > 960 && FocusPointIPAD != null)
					{
						_camera.CenterAtPoint2(FocusTime, FocusPointIPAD.position, FocusDistance);
					}
					else 
					{
					_camera.CenterAtPoint2(FocusTime, FocusPoint.position, FocusDistance);
					}
						UPSound.PlayOneShot("Audio/bonus", 0.8f);

					// The next state starts 0.1 seconds before the camera move's FocusTime ends.
					ChangeState(PlayVideoAfterTime, FocusTime - 0.1f);
					Focused = true;

					GameObject LuzAlpha = GameObject.Find("LuzAlpha");
					
					if (LuzAlpha != null)
					{
						LuzAlpha.SendMessage("ChangeTarget", FocusPoint );
					}
				}
			}
		}
	}

	private void PlayVideoAfterTime()
	{
		// This state only waits out its timer before moving on. MostrarBonus then waits three
		// seconds more.
		if (TimeScale > 1.0f)
		{
			ChangeState(MostrarBonus, 3.0f);
		}
	}

	private void MostrarBonus()
	{
		if (TimeScale > 1.0f)
		{

		gameObject.SendMessage("Unlock");
		
		// After Unlock is sent, the cycle returns to Base. The button stays hidden until Focused
		// is cleared on leaving the trigger.
		ChangeState(Base, 2.0f);
		}
	}


	private void OnGUI()
	{


		if (!AutoFocus && !Focused)
		{
			if (Screen.width > 480)
				GUI.Box(new Rect(Screen.width * 0.5f - Button.width * 0.5f - VariacioniPad, ButtonStartPosition - ButtonIncrease, Button.width, Button.height), Button, Style);
			else
				GUI.Box(new Rect(Screen.width * 0.5f - Button.width * 0.25f - VariacioniPad, ButtonStartPosition - ButtonIncrease*0.5f, Button.width*0.5f, Button.height), Button, Style);
		}
	}
	
	private void OnTriggerEnter(Collider hit)
	{
		if (!AutoFocus)
		{
			if (hit.transform.tag == "Clippox")
			{
				if (_camera != null)
				{
					Active = true;
					iTween.ValueTo(gameObject, iTween.Hash("from", 0f, "to", Button.height, "time", 0.3f, "onupdate", "OnPositionUpdate"));
				}
			}
		}
		else 
		{
			_camera.CenterAtPoint(FocusTime, FocusPoint.position, FocusDistance);
			// Enters PlayVideoAfterTime as a state, as the button press does.
			ChangeState(PlayVideoAfterTime, FocusTime - 0.1f);
		}
	}


	
	private void OnTriggerExit(Collider hit)
	{
		if (!AutoFocus)
		{
			if (hit.transform.tag == "Clippox")
			{
				if (_camera != null)
				{
					Active = false;
					if (!Focused)
						iTween.ValueTo(gameObject, iTween.Hash("from", Button.height, "to", 0f, "time", 0.3f, "onupdate", "OnPositionUpdate"));
					else 
					{
						// After a press the button is reset to hidden without a slide, so it can
						// be pressed again on the next entry.
						Focused = false;
						ButtonIncrease = 0;
					}
				}
			}
		}
	}
	
	void OnPositionUpdate(float UpdateValue)
	{
		ButtonIncrease = UpdateValue;
	}
}
