/*
 * Coordinates the bonus gallery screen. ActiveFullScreen and DeactivateFullScreen switch the GUI
 * of the bonus images off and on together, along with the title and the back-button object. OnGUI
 * draws the title while no picture is open. Enabling or disabling this component shows or hides
 * the BonusSprites objects.
 */
using UnityEngine;

public class BonusPositions : MonoBehaviour
{
	public BonusImage[] BonusImages;
	public string Title;
	public GUIStyle style;
	public GUIStyle style3G;
	public GUIStyle styleHD;
	public GameObject BotonVolver;
	public GameObject[] BonusSprites;
	
	private bool ShowTitle = true;
	
	void Awake()
	{
	}
    /// <summary>
    /// Null entries are skipped, so destroyed or unassigned sprites are ignored.
    /// </summary>
    void OnDisable()
    {
        foreach (GameObject Sp in BonusSprites)
        {
            if (Sp != null)
            {
                Sp.active = false;
            }
        }
    }
    void OnEnable()
    {
        foreach (GameObject Sp in BonusSprites)
        {
            if (Sp != null)
            {
                Sp.active = true;
            }
        }
    }
	
	/// <summary>
	/// Loops exactly six times, so BonusImages needs at least six entries; the image being opened
	/// clears its own HideGUI afterwards.
	/// </summary>
	public  void  ActiveFullScreen()
	{
		for (int i =0; i < 6; i++)
		{
			BonusImages[i].HideGUI = true;
		}
		ShowTitle = false;
		BotonVolver.active = false;
	}
	public void DeactivateFullScreen()
	{
		for (int i =0; i < 6; i++)
		{
			BonusImages[i].HideGUI = false;
		}
		ShowTitle = true;
		BotonVolver.active = true;
	}
	/// <summary>
	/// The title is centred horizontally in four width tiers; e.g. a 1024-wide screen uses the
	/// over-880 tier, giving x = 512 - 250 = 262 and a width of 500.
	/// </summary>
	void  OnGUI ()
	{
		
		if (ShowTitle)
        {
            if (Screen.width > 1800)
            {
                GUI.Label(new Rect(Screen.width * 0.5f-500, Screen.height*0.5f - 900, 1000, 400), Title, styleHD);
            }
            else if (Screen.width > 880)
            {
                GUI.Label(new Rect(Screen.width * 0.5f-250, Screen.height*0.5f - 350, 500, 200), Title, style);
            }
            else if (Screen.width > 480)
            {
                GUI.Label(new Rect(Screen.width * 0.5f-200, Screen.height*0.5f - 280, 400, 160), Title, style);
            }
            else
			{
                GUI.Label(new Rect(Screen.width * 0.5f-105, Screen.height*0.5f - 140, 250, 100), Title, style3G);
            }
        }
	}
}
