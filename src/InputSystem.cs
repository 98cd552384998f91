/*
 * Turns raw Unity touches into three kinds of signal that other scripts poll: hold buttons, tap
 * buttons and directional swipe gestures. Start converts button rects given in percent of the
 * screen into pixel rects. Update keeps one record per finger from its Began phase to its Ended
 * phase, keyed by fingerId. When a finger lifts, Update decides whether the touch ended a hold,
 * was a tap or was a swipe. Results are handed out through Active properties that reset to false
 * when read, so each raised event is seen by the first reader only, and OnGUI draws the button
 * areas and the last touch values when DEBUGMODE is on.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// A screen position paired with the Time.time at which it was taken; subtracting two of them gives
/// both a displacement and a duration.
/// </summary>
public struct Touchinfo
{
    public float startTime;
    public Vector2 startPosition;
    
    /// <summary>
    /// Time is stamped at construction, so two Touchinfo values built in the same frame carry the
    /// same time.
    /// </summary>
    public Touchinfo(Vector2 pos)
    {
        startPosition = pos;
        startTime = Time.time;
    }

    /// <summary>
    /// Subtracts each field separately. With a as the end and b as the start, startPosition becomes
    /// the swipe vector in pixels and startTime the elapsed seconds, for example (300,100) minus
    /// (100,100) gives (200,0).
    /// </summary>
    public static Touchinfo operator -(Touchinfo a, Touchinfo b)
    {
        Touchinfo touch;

        touch.startTime = a.startTime - b.startTime;
        touch.startPosition = a.startPosition - b.startPosition;

        return touch;
    }
}

/// <summary>
/// A screen rect with hold timing and a one-shot Active flag, used for both hold buttons and tap
/// buttons.
/// </summary>
[System.Serializable]
public class Button
{
    /// <summary>
    /// For ButtonsHold this is entered in the inspector as percent of the screen and becomes pixels
    /// in Start; for tap buttons Start builds it from RectButtonsTap.
    /// </summary>
    public Rect rect;
    /// <summary>
    /// Seconds a stationary finger must build up inside rect before Active is raised.
    /// </summary>
    public float HoldTime;

    /// <summary>
    /// Grows only during Stationary frames inside rect, and is reset to zero for every hold button
    /// whenever any touch ends.
    /// </summary>
    [HideInInspector]
    public float CurrentHoldTime;
	
    private bool Activevar;

    /// <summary>
    /// Reading returns the flag and clears it, so two reads in the same frame give true and then
    /// false; a poller that needs the value in several places must keep its own copy.
    /// </summary>
    public bool Active
    {
        get
        {
            bool v = Activevar;
            Activevar = false;
            return v;	
        }
        set {Activevar = value;}
    }
	
    /// <summary>
    /// Start uses this for tap buttons, which begin inactive with no hold time built up.
    /// </summary>
    public Button(Rect trect)
    {
        rect = trect;
        Active = false;
        CurrentHoldTime = 0.0f;
    }
}

/// <summary>
/// An inspector-configured swipe filter; Update raises Active and fills Direction when a finished
/// swipe falls in this direction class and length range.
/// </summary>
[System.Serializable]
public class Gesture
{
    public enum Types
    {
        Up,
        Down,
        Right,
        Left,
        DiagonalUp,
        DiagonalUpRight,
        DiagonalUpLeft,
        DiagonalDown,
        DiagonalDownRight,
        DiagonalDownLeft,
    };
	
    public string Name;
    public int FingerCount;
    public Types Type;
    /// <summary>
    /// When true, the swipe must start inside the rect of some tap button to count.
    /// </summary>
    public bool StartAtButton;
    /// <summary>
    /// MaxDistance and MixDistance are exclusive pixel bounds on swipe length, so a swipe exactly
    /// equal to either bound is rejected.
    /// </summary>
    public float MaxDistance;
    public float MixDistance;
	
    [HideInInspector]
    private bool Activevar;
    [HideInInspector]
    public Vector2 Direction;
	
    /// <summary>
    /// Same read-and-clear behaviour as Button.Active.
    /// </summary>
    public bool Active
    {
        get
        {
            bool v = Activevar;
            Activevar = false;
            return v;
        }
        set {Activevar = value;}
    }
}

public class InputSystem : MonoBehaviour
{
    /// <summary>
    /// Turns on the debug drawing in OnGUI.
    /// </summary>
    public bool							DEBUGMODE;
    /// <summary>
    /// Both values also feed the debug panel in OnGUI.
    /// </summary>
    Touchinfo							FirstTouch;
    Touchinfo							LastTouch;
    /// <summary>
    /// Tolerance around each cosine band that Direction tests; a larger value widens every band.
    /// </summary>
    public float						Precision;
    /// <summary>
    /// Tap button areas in percent of the screen; Start overwrites each entry with its pixel rect.
    /// </summary>
    public Rect[]						RectButtonsTap;				
    public Button[]						ButtonsHold;
    /// <summary>
    /// Start replaces this with a new array holding one Button per RectButtonsTap entry at the same
    /// index.
    /// </summary>
    public Button[]						ButtonsTap;
    public Gesture[]					Gestures;
    /// <summary>
    /// One record per finger that is down: added on Began, removed on Ended, and dropped all at
    /// once when no touches remain.
    /// </summary>
    List<TouchinfoParent>				InfoTouches;
    public Vector3 						OldPoint;        
    bool								GestureStationary;
    public Vector3						LastPosition;
    // Use this for initialization
    void Start ()
    {
        InfoTouches = new List<TouchinfoParent>();
        // Any tap buttons set in the inspector are replaced here; only RectButtonsTap decides the
        // tap areas.
        ButtonsTap	= new Button[RectButtonsTap.Length];

        for (int i = 0; i < ButtonsHold.Length; i++)
        {
            // Percent to pixels: on a 1920x1080 screen a rect of (10,20,15,10) becomes
            // (192,216,288,108). Like touch positions, y counts from the screen bottom.
            ButtonsHold[i].rect = new Rect(Screen.width / 100f * ButtonsHold[i].rect.x, Screen.height / 100f * ButtonsHold[i].rect.y, Screen.width / 100f * ButtonsHold[i].rect.width, Screen.height / 100f * ButtonsHold[i].rect.height);
        }		

        for (int i = 0; i < RectButtonsTap.Length; i++)
        {
            // Same conversion; the Button at the same index is then built from the converted rect.
            RectButtonsTap[i] = new Rect(Screen.width / 100f * RectButtonsTap[i].x, Screen.height / 100f * RectButtonsTap[i].y, Screen.width / 100f * RectButtonsTap[i].width, Screen.height / 100f * RectButtonsTap[i].height);
            ButtonsTap[i] = new Button(RectButtonsTap[i]);
        }
    }

    void Update ()
    {
        // Clearing here drops records for fingers whose Ended phase was never seen, so stale
        // records cannot pile up.
        if(Input.touchCount == 0)
        {
            InfoTouches.Clear();
        }
		
        for (int i = 0; i < Input.touchCount; i++)
        {
            if (Input.GetTouch(i).phase == TouchPhase.Began)
            {
                // Fresh record: not yet a hold, with Last left at its default until the finger
                // ends.
                TouchinfoParent touch = default(TouchinfoParent);
				
                touch.GestureStationary = false;
                // Records are matched by Touch.fingerId, which stays with the finger while the
                // touch list shifts as other fingers lift.
                touch.FingerID = Input.GetTouch(i).fingerId;
                touch.First = new Touchinfo(Input.GetTouch(i).position);
				
                InfoTouches.Add(touch);
				
                // FirstTouch and LastTouch hold the most recent begin and end across all
                // fingers; the swipe test first sets FirstTouch to the ending finger's own start.
                FirstTouch = new Touchinfo(Input.GetTouch(i).position);
            }
			
			
            // Hold tracking runs each frame a finger stays still.
            if (Input.GetTouch(i).phase == TouchPhase.Stationary)
            {
                int index = 0;
                for(int p = 0; p < ButtonsHold.Length; p++)
                {
                    // Touch positions and rect share the bottom-left pixel origin, so Contains can
                    // compare them directly.
                    if(ButtonsHold[p].rect.Contains(Input.GetTouch(i).position))
                    {
                        for (int j = 0; j < InfoTouches.Count; j++)
                        {
                            TouchinfoParent touche = InfoTouches[j];

                            if (touche.FingerID == Input.GetTouch(i).fingerId)
                            {
	                            // Once the threshold is reached, Active is raised on every further
	                            // stationary frame, and the record is marked so that its Ended
	                            // phase is not treated as a tap or swipe. With HoldTime 0.5 at 60
	                            // frames per second, about 30 stationary frames are needed.
	                            if (ButtonsHold[p].CurrentHoldTime >= ButtonsHold[p].HoldTime)
	                            {
	                                TouchinfoParent touch = InfoTouches[j];
	                                touch.GestureStationary = true;
	                                InfoTouches[j] = touch;
	                                index = j;	
	                                ButtonsHold[p].Active = true;		
	                            }
	                            else
	                            {
	                            	// Only Stationary frames add time; Moved frames add nothing
	                            	// but do not reset the total either.
	                            	ButtonsHold[p].CurrentHoldTime += Time.deltaTime;
	                            }
							}
                        }
                    }
                    else if (Input.touchCount == 1)
                    {
                    	// A lone finger that is stationary outside this rect clears its Active flag;
                    	// with more fingers down another one may be holding it.
                    	ButtonsHold[p].Active = false;
                    }
                }
            }
			
			
            // On lift the code first stores the end position, then decides between hold, tap and
            // swipe.
            if (Input.GetTouch(i).phase == TouchPhase.Ended)
            {	
                int index = -1;
									
                // The matching record gets its Last value written back at the same index.
                for (int j = 0; j < InfoTouches.Count; j++)
                {
                    TouchinfoParent touch = InfoTouches[j];

                    if (touch.FingerID == Input.GetTouch(i).fingerId)
                    {	
                        TouchinfoParent touche = InfoTouches[j];
                        touche.Last = new Touchinfo(Input.GetTouch(i).position);
                        InfoTouches[j] = touche;
                        index = j;
                    }
                }
				
                // Set even when no record matched this finger.
                LastTouch = new Touchinfo(Input.GetTouch(i).position);
				
                // Every hold button is reset when any finger lifts, including one still held by
                // another finger.
                for(int b = 0; b < ButtonsHold.Length; b++)
                {
                    ButtonsHold[b].CurrentHoldTime = 0.0f;
                    ButtonsHold[b].Active = false;
                }		
				
                // index stays -1 when no record matches, and then no record is processed.
                if (index >= 0)
                {
                    TouchinfoParent current = InfoTouches[index];
                    // A finger that finished a hold is removed without any tap or swipe test.
                    if (current.GestureStationary)
                    {
                        TouchinfoParent touche = InfoTouches[index];
                        touche.GestureStationary = false;
                        InfoTouches.RemoveAt(index);
                    }
                    else
                    {
                        TouchinfoParent touch = InfoTouches[index];
						
                        // A tap moved less than 10 pixels and lasted under 0.4 seconds.
                        if (Mathf.Abs(Distance(touch.First,touch.Last)) < 10.0f)
                        {
                            if (TimeDistance(touch.First, touch.Last) < 0.4f)
                            {
   								// Every tap button is written: only buttons containing both the
   								// start and end points become true, and all others are forced
   								// false, which drops any tap not yet read. A tap that starts and
   								// ends inside button 2 leaves only ButtonsTap[2] true.
   								for(int p = 0; p < RectButtonsTap.Length; p++)
                         	    {
 	                                if (ButtonsTap[p].rect.Contains(touch.First.startPosition) &&
		                                ButtonsTap[p].rect.Contains(touch.Last.startPosition))
 	                                {
	                                    ButtonsTap[p].Active = true;	
	                                }
 	                                else
	                                    ButtonsTap[p].Active = false;
								}

                                // After removal, continue moves on to the next touch and skips the
                                // swipe logic.
                                InfoTouches.RemoveAt(index);
								
                                continue;
                            }
                        }
						
						
                        // Movement Gesture - Begin
						
                        FirstTouch = touch.First;
                        // A swipe needs more than 0.1 seconds and more than 20 pixels. A touch of
                        // 10 to 20 pixels, or a slow short one such as 5 pixels over 1 second, is
                        // neither a tap nor a swipe and is only removed.
                        if (TimeDistance(FirstTouch, LastTouch) > 0.1f && Mathf.Abs(Distance(FirstTouch, LastTouch)) > 20.0f)
                        {
                            // startPosition of the result is the pixel swipe vector and startTime
                            // its duration.
                            Touchinfo direction = LastTouch - FirstTouch;
							
                            // A value of 5 matches no case below, so no gesture fires for that
                            // swipe.
                            int d = Direction(direction);
                            // CheckDir Gesture - Begin
                            switch (d)
                            {
                            // Every Up gesture whose length bounds hold fires, not just the first
                            // one.
                            case 0: //Up
                            {
                                for(int g = 0; g < Gestures.Length; g++)
                                {
                                    Gesture gesture = Gestures[g];	
									
                                    if(gesture.Type == Gesture.Types.Up)
                                    {	
                                        float dis = Distance(FirstTouch, LastTouch);
                                        if(gesture.MaxDistance > dis &&
                                            gesture.MixDistance < dis)
                                        {
                                            // Any one tap button containing the start point is
                                            // enough; several matches only repeat the same
                                            // assignment.
                                            if(gesture.StartAtButton)
                                            {
                                                for(int x = 0; x < RectButtonsTap.Length; x++)
                                                {
                                                    if(ButtonsTap[x].rect.Contains(FirstTouch.startPosition))
                                                    {							
                                                        Gestures[g].Active = true;
                                                        Gestures[g].Direction = direction.startPosition;	
                                                    }
                                                }										
                                            }
                                            else
                                            {
	                                            Gestures[g].Active = true;
	                                            Gestures[g].Direction = direction.startPosition;	
		
                                            }
                                        }
                                    }
                                }
                            }	
                            break;
                            // Generic DiagonalUp gestures fire first, then the side-specific ones;
                            // a swipe with no rightward movement counts as left.
                            case 1: // DiagonalUp
                            {	
                                for(int g = 0; g < Gestures.Length; g++)
                                {
                                    Gesture gesture = Gestures[g];	
									
                                    if(gesture.Type == Gesture.Types.DiagonalUp)
                                    {	
                                        float dis = Distance(FirstTouch, LastTouch);
                                        if(gesture.MaxDistance > dis &&
                                            gesture.MixDistance < dis)
                                        {
                                            if(gesture.StartAtButton)
                                            {
                                                for(int x = 0; x < RectButtonsTap.Length; x++)
                                                {
                                                    if(ButtonsTap[x].rect.Contains(FirstTouch.startPosition))
                                                    {							
                                                        Gestures[g].Active = true;
                                                        Gestures[g].Direction = direction.startPosition;	
                                                    }
                                                }										
                                            }
                                            else
                                            {
	                                            Gestures[g].Active = true;
	                                            Gestures[g].Direction = direction.startPosition;	
		
                                            }
                                        }
                                    }
                                }
								
                                // A positive value means the swipe ended to the right of its
                                // start.
                                if (GreaterPosition("x" ,FirstTouch, LastTouch) > 0.0f)
                                {
                                    for(int g = 0; g < Gestures.Length; g++)
                                    {
                                        Gesture gesture = Gestures[g];	
										
                                        if(gesture.Type == Gesture.Types.DiagonalUpRight)
                                        {	
                                            float dis = Distance(FirstTouch, LastTouch);
                                            if(gesture.MaxDistance > dis &&
                                                gesture.MixDistance < dis)
                                            {
                                                if(gesture.StartAtButton)
                                                {
                                                    for(int x = 0; x < RectButtonsTap.Length; x++)
                                                    {
                                                        if(ButtonsTap[x].rect.Contains(FirstTouch.startPosition))
                                                        {							
                                                            Gestures[g].Active = true;
                                                            Gestures[g].Direction = direction.startPosition;	
                                                        }
                                                    }										
                                                }
                                                else
                                                {
		                                            Gestures[g].Active = true;
		                                            Gestures[g].Direction = direction.startPosition;	
		
                                                }
                                            }
                                        }
                                    }
                                }
                                else
                                {
                                    for(int g = 0; g < Gestures.Length; g++)
                                    {
                                        Gesture gesture = Gestures[g];	
										
                                        if(gesture.Type == Gesture.Types.DiagonalUpLeft)
                                        {	
                                            float dis = Distance(FirstTouch, LastTouch);
                                            if(gesture.MaxDistance > dis &&
                                                gesture.MixDistance < dis)
                                            {
                                                if(gesture.StartAtButton)
                                                {
                                                    for(int x = 0; x < RectButtonsTap.Length; x++)
                                                    {
                                                        if(ButtonsTap[x].rect.Contains(FirstTouch.startPosition))
                                                        {							
                                                            Gestures[g].Active = true;
                                                            Gestures[g].Direction = direction.startPosition;	
                                                        }
                                                    }										
                                                }
                                                else
                                                {
		                                            Gestures[g].Active = true;
		                                            Gestures[g].Direction = direction.startPosition;	
		
                                                }
                                            }
                                        }
                                    }
                                }		
                            }
                            break;
                            // Direction uses only the vertical part of the vector and cannot tell
                            // right from left, so the sign of the horizontal movement decides it
                            // here.
                            case 2: // Right / Left
                            {
                                if(GreaterPosition("x", FirstTouch, LastTouch) > 0.0f)
                                {
                                    for(int g = 0; g < Gestures.Length; g++)
                                    {
                                        Gesture gesture = Gestures[g];	
										
                                        if(gesture.Type == Gesture.Types.Right)
                                        {	
                                            float dis = Distance(FirstTouch, LastTouch);
                                            if(gesture.MaxDistance > dis &&
                                                gesture.MixDistance < dis)
                                            {
                                                if(gesture.StartAtButton)
                                                {
                                                    for(int x = 0; x < RectButtonsTap.Length; x++)
                                                    {
                                                        if(ButtonsTap[x].rect.Contains(FirstTouch.startPosition))
                                                        {							
                                                            Gestures[g].Active = true;
                                                            Gestures[g].Direction = direction.startPosition;	
                                                        }
                                                    }										
                                                }
                                                else
                                                {
		                                            Gestures[g].Active = true;
		                                            Gestures[g].Direction = direction.startPosition;	
		
                                                }
                                            }
                                        }
                                    }
                                }
                                else
                                {
                                    for(int g = 0; g < Gestures.Length; g++)
                                    {
                                        Gesture gesture = Gestures[g];	
										
                                        if(gesture.Type == Gesture.Types.Left)
                                        {	
                                            float dis = Distance(FirstTouch, LastTouch);
                                            if(gesture.MaxDistance > dis &&
                                                gesture.MixDistance < dis)
                                            {
                                                if(gesture.StartAtButton)
                                                {
                                                    for(int x = 0; x < RectButtonsTap.Length; x++)
                                                    {
                                                        if(ButtonsTap[x].rect.Contains(FirstTouch.startPosition))
                                                        {							
                                                            Gestures[g].Active = true;
                                                            Gestures[g].Direction = direction.startPosition;	
                                                        }
                                                    }										
                                                }
                                                else
                                                {
		                                            Gestures[g].Active = true;
		                                            Gestures[g].Direction = direction.startPosition;	
		
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                            break;
                            // Mirrors the DiagonalUp case for downward diagonals, with the same
                            // left and right split.
                            case 3: // DiagonalDown
                            {
                                for(int g = 0; g < Gestures.Length; g++)
                                {
                                    Gesture gesture = Gestures[g];	
									
                                    if(gesture.Type == Gesture.Types.DiagonalDown)
                                    {	
                                        float dis = Distance(FirstTouch, LastTouch);
                                        if(gesture.MaxDistance > dis &&
                                            gesture.MixDistance < dis)
                                        {
                                            if(gesture.StartAtButton)
                                            {
                                                for(int x = 0; x < RectButtonsTap.Length; x++)
                                                {
                                                    if(ButtonsTap[x].rect.Contains(FirstTouch.startPosition))
                                                    {							
                                                        Gestures[g].Active = true;
                                                        Gestures[g].Direction = direction.startPosition;	
                                                    }
                                                }										
                                            }
                                            else
                                            {
	                                            Gestures[g].Active = true;
	                                            Gestures[g].Direction = direction.startPosition;	
		
                                            }
                                        }
                                    }
                                }
								
                                if (GreaterPosition("x" ,FirstTouch, LastTouch) > 0.0f)
                                {
                                    for(int g = 0; g < Gestures.Length; g++)
                                    {
                                        Gesture gesture = Gestures[g];	
										
                                        if(gesture.Type == Gesture.Types.DiagonalDownRight)
                                        {	
                                            float dis = Distance(FirstTouch, LastTouch);
                                            if(gesture.MaxDistance > dis &&
                                                gesture.MixDistance < dis)
                                            {
                                                if(gesture.StartAtButton)
                                                {
                                                    for(int x = 0; x < RectButtonsTap.Length; x++)
                                                    {
                                                        if(ButtonsTap[x].rect.Contains(FirstTouch.startPosition))
                                                        {							
                                                            Gestures[g].Active = true;
                                                            Gestures[g].Direction = direction.startPosition;	
                                                        }
                                                    }										
                                                }
                                                else
                                                {
		                                            Gestures[g].Active = true;
		                                            Gestures[g].Direction = direction.startPosition;	
		
                                                }
                                            }
                                        }
                                    }
                                }
                                else
                                {
                                    for(int g = 0; g < Gestures.Length; g++)
                                    {
                                        Gesture gesture = Gestures[g];	
										
                                        if(gesture.Type == Gesture.Types.DiagonalDownLeft)
                                        {	
                                            float dis = Distance(FirstTouch, LastTouch);
                                            if(gesture.MaxDistance > dis &&
                                                gesture.MixDistance < dis)
                                            {
                                                if(gesture.StartAtButton)
                                                {
                                                    for(int x = 0; x < RectButtonsTap.Length; x++)
                                                    {
                                                        if(ButtonsTap[x].rect.Contains(FirstTouch.startPosition))
                                                        {							
                                                            Gestures[g].Active = true;
                                                            Gestures[g].Direction = direction.startPosition;	
                                                        }
                                                    }										
                                                }
                                                else
                                                {
		                                            Gestures[g].Active = true;
		                                            Gestures[g].Direction = direction.startPosition;	
		
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                            break;
                            // Fires every Down gesture whose length bounds hold.
                            case 4: // Down
                            {
                                for(int g = 0; g < Gestures.Length; g++)
                                {
                                    Gesture gesture = Gestures[g];	
									
                                    if(gesture.Type == Gesture.Types.Down)
                                    {	
                                        float dis = Distance(FirstTouch, LastTouch);
                                        if(gesture.MaxDistance > dis &&
                                            gesture.MixDistance < dis)
                                        {
                                            if(gesture.StartAtButton)
                                            {
                                                for(int x = 0; x < RectButtonsTap.Length; x++)
                                                {
                                                    if(ButtonsTap[x].rect.Contains(FirstTouch.startPosition))
                                                    {							
                                                        Gestures[g].Active = true;
                                                        Gestures[g].Direction = direction.startPosition;	
                                                    }
                                                }										
                                            }
                                            else
                                            {
	                                            Gestures[g].Active = true;
	                                            Gestures[g].Direction = direction.startPosition;	
		
                                            }
                                        }
                                    }
                                }	
                            }
                            break;
                            }
                            //CheckDir Gesture - End
							
							

                        }	
                        // The record is removed whether or not any gesture matched.
                        InfoTouches.RemoveAt(index);
                        // Movement Gesture - End
                    }
                }
            }
        }
    }

    /// <summary>
    /// Debug overlay; draws nothing unless DEBUGMODE is set.
    /// </summary>
    void OnGUI()
    {
        if (DEBUGMODE)
        {
            for (int i = 0; i < ButtonsHold.Length; i++)
            {
                // GUI coordinates start at the top-left while button rects start at the
                // bottom-left, so y is flipped. On a 1080-pixel-high screen, a rect with y 216 and
                // height 108 is drawn at y 756.
                GUI.Box(new Rect(ButtonsHold[i].rect.x,Screen.height - (ButtonsHold[i].rect.height + ButtonsHold[i].rect.y),ButtonsHold[i].rect.width,ButtonsHold[i].rect.height), i.ToString());
            }
			
            // Each box is labelled with its index, which matches the index in ButtonsTap and
            // RectButtonsTap.
            for (int i = 0; i < RectButtonsTap.Length; i++)
            {
                GUI.Box(new Rect(ButtonsTap[i].rect.x,Screen.height - (ButtonsTap[i].rect.height + ButtonsTap[i].rect.y),ButtonsTap[i].rect.width,ButtonsTap[i].rect.height), i.ToString());
            }
			
            // Backing panel at one third of the width, covering the bottom 1/3.5 of the screen
            // height.
            GUI.Box (new Rect(Screen.width / 3f,Screen.height - Screen.height/3.5f,Screen.width / 3.5f, Screen.height / 3.5f),string.Empty);
            GUI.Label(new Rect(Screen.width / 3f + 15f,Screen.height - Screen.height/3.5f + 10,100,30), "Debug Mode");
            GUI.Label(new Rect(Screen.width / 3f + 15f,Screen.height - Screen.height/3.5f + 30,100,30), "Start Position:");
            GUI.Label(new Rect(Screen.width / 3f + 110f,Screen.height - Screen.height/3.5f + 30,100,30), FirstTouch.startPosition.ToString());
            GUI.Label(new Rect(Screen.width / 3f + 15f,Screen.height - Screen.height/3.5f + 50,100,30), "End Position:");
            GUI.Label(new Rect(Screen.width / 3f + 110f,Screen.height - Screen.height/3.5f + 50,100,30), LastTouch.startPosition.ToString());
            GUI.Label(new Rect(Screen.width / 3f + 15f,Screen.height - Screen.height/3.5f + 70,100,30), "Distance:");
            // Pixel distance between the last recorded start and end; after a swipe, the start is
            // that finger's own start.
            GUI.Label(new Rect(Screen.width / 3f + 110f,Screen.height - Screen.height/3.5f + 70,100,30), Distance(FirstTouch,LastTouch).ToString());
        }
    }

    /// <summary>
    /// Signed difference b minus a on the named axis, in touch coordinates: positive on "x" means b
    /// is to the right of a, and on "y" that b is above it. Any other axis string returns 0, which
    /// the callers treat as left.
    /// </summary>
    public float GreaterPosition(string axis ,Touchinfo a, Touchinfo b)
    {
        if(axis == "x")
        {
            return b.startPosition.x - a.startPosition.x;
        }
        else if(axis == "y")
        {
            return b.startPosition.y - a.startPosition.y;
        }

        return 0.0f;
    }

    /// <summary>
    /// Classifies a displacement by the cosine of its angle to screen up, which is the y part of
    /// the unit vector. The bands are 1 for straight up (0), 0.5 for 60 degrees off up (1), 0 for
    /// horizontal (2), -0.5 for 120 degrees (3) and -1 for straight down (4); the first band within
    /// Precision wins, and 5 is returned otherwise. For example, (30,52) has a y part of about
    /// 0.866, so with Precision 0.2 it falls 0.134 from 1 and returns 0.
    /// </summary>
    public int Direction(Touchinfo a)
    {
        Vector2 pos = a.startPosition.normalized;
        float Ax = Vector2.Dot(pos, Vector2.up);

        // A 45-degree swipe gives about 0.707, which is 0.293 from 1 and 0.207 from 0.5, so it
        // returns 1 only when Precision is above 0.207. Above 0.25 the bands overlap and the
        // earlier test wins.
        if (Mathf.Abs(Ax - 1.0f) < Precision)
            return 0;

        else if (Mathf.Abs(Ax - 0.5f) < Precision)
            return 1;

        else if (Mathf.Abs(Ax) < Precision)
            return 2;

        else if (Mathf.Abs(Ax + 0.5f) < Precision)
            return 3;

        else if (Mathf.Abs(Ax + 1.0f) < Precision)
            return 4;

        else return 5;
    }

    /// <summary>
    /// Straight-line pixel distance between the two positions; the times are ignored.
    /// </summary>
    public float Distance(Touchinfo a, Touchinfo b)
    {
        return Vector2.Distance(a.startPosition,b.startPosition);
    }
	
    /// <summary>
    /// Signed seconds from a to b; this is positive when b was taken later.
    /// </summary>
    public float TimeDistance(Touchinfo a, Touchinfo b)
    {
        return b.startTime - a.startTime;
    }
}
