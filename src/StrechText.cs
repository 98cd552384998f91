/*
 * Widens the attached UILabel's line width and shifts it sideways by XOffset, once at start, on
 * screens taller than 700 pixels.
 */
using UnityEngine;

public class StrechText : MonoBehaviour {

	
	// Label
	UILabel thisLabel;
	
	// Value
	public int iPadWidth;
	
	public float XOffset;
	
	void Start () {
		thisLabel = GetComponent<UILabel>();
		
		// Shorter screens keep the inspector width and position unchanged.
		if(Screen.height > 700) { 
		
			// Strecht
			thisLabel.lineWidth = iPadWidth;
			
			// Offset
			thisLabel.transform.localPosition = new Vector3(thisLabel.transform.localPosition.x + XOffset, thisLabel.transform.localPosition.y, thisLabel.transform.localPosition.z);
		}
	}
	
	void Update () {
	}
	
}
