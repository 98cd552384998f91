/*
 * On enable, sets this object's UILabel font replacement to a font loaded from Resources: the
 * smaller one below 500 pixels of screen width, the HD one otherwise.
 */
using UnityEngine;

public class AutoHDFont : MonoBehaviour {
	
	void OnEnable()
	{
		UILabel label = GetComponent<UILabel>();
		
		if(Screen.width < 500)
		{
			UIFont font = Resources.Load("Fonts/JaponesiPadBlanco",typeof(UIFont)) as UIFont;
			label.font.replacement = font;
		}
		else
		{
			UIFont font = Resources.Load("Fonts/JaponesiPadHDBlanco",typeof(UIFont)) as UIFont;
			label.font.replacement = font;
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}	
	
	
}
