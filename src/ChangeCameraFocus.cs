using UnityEngine;

/// <summary>
/// Shows a button that slides up from the bottom edge while the player stands in the trigger.
/// Pressing it centres the camera on FocusPoint. With AutoFocus the camera centres on entry, and no
/// button is shown.
/// </summary>
public class ChangeCameraFocus : MonoBehaviour 
{
	private CamaraSeguir _camera;

	public float FocusTime;
	public float FocusDistance;
	public Transform FocusPoint;
	public bool AutoFocus = false;
	private bool Focused = false;
	public Texture2D Button = null;
	[HideInInspector]
	public GUIStyle Style;
	private float ButtonStartPosition;
	private float ButtonIncrease = 0;
	public bool isBonus = false;

	void Start()
	{
		// The button's top sits at Screen.height minus ButtonIncrease. At 0 it is just below the
		// screen, and when ButtonIncrease reaches Button.height it is fully visible.
		ButtonStartPosition = Screen.height;
		_camera = GameObject.Find("CamaraNivel").GetComponent<CamaraSeguir>();
	}

	// Update is called once per frame
	void Update () 
	{
        
	}



	private void OnGUI()
	{
		if (!AutoFocus && !Focused)
		{
			if (GUI.Button(new Rect(Screen.width * 0.5f - Button.width * 0.5f, ButtonStartPosition - ButtonIncrease, Button.width, Button.height), Button, Style))
			{
				_camera.CenterAtPoint(FocusTime, FocusPoint.position, FocusDistance);
				if (isBonus)
				{
					// UnlockBonus receives FocusTime, so the bonus unlock starts after the camera
					// has had that long to move.
					gameObject.SendMessage("UnlockBonus", FocusTime);
				}
				Focused = true;
			}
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
					iTween.ValueTo(gameObject, iTween.Hash("from", 0f, "to", Button.height, "time", 0.5f, "onupdate", "OnPositionUpdate"));
				}
			}
		}
		else 
		{
			_camera.CenterAtPoint(FocusTime, FocusPoint.position, FocusDistance);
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
					// After a press the button is reset to hidden at once, without sliding, so it
					// can show again on the next entry.
					if (!Focused)
						iTween.ValueTo(gameObject, iTween.Hash("from", Button.height, "to", 0f, "time", 0.5f, "onupdate", "OnPositionUpdate"));
					else 
					{
						Focused = false;
						ButtonIncrease = 0;
					}
				}
			}
		}
	}

	/// <summary>
	/// The tween calls this with the current value, from 0 up to Button.height or back down.
	/// </summary>
	private void OnPositionUpdate(float UpdateValue)
	{
		ButtonIncrease = UpdateValue;
	}
}
