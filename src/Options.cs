/*
 * A touch-driven options menu whose buttons each show a slice of one shared atlas texture. Update
 * flips a button's Active flag when a lone touch ends inside it, and OnGUI then draws the matching
 * slice. Toggling the third button swaps the static atlas between English and Spanish for every
 * button.
 */
using UnityEngine;

public class Options : MonoBehaviour
{
	public AtlasButton[] Buttons;

	public Texture2D Spanish, English;

	public Rect MainRect;

	bool isEnglish = true;

	void Start()
	{
		// The texture is static, so this one assignment serves every button.
		AtlasButton.TextureToDraw = English;

		for(int i = 0; i < Buttons.Length; i++)
		{
			Buttons[i].Active = false;
			Buttons[i].MainRect = MainRect;
		}
	}
	
	void Update()
	{
		if(Input.touchCount == 1)
		{
			if(Input.GetTouch(0).phase == TouchPhase.Ended)
			{
				for(int i = 0; i < Buttons.Length; i++)
				{
					// GUI rects count y from the top and touches from the bottom, so y is flipped:
					// a 50-high button at y=100 on an 800-high screen spans 650 to 700.
					Rect rect = new Rect( Buttons[i].ButtonRect.x, Screen.height - (Buttons[i].ButtonRect.height + Buttons[i].ButtonRect.y), Buttons[i].ButtonRect.width, Buttons[i].ButtonRect.height );

					if(rect.Contains(Input.GetTouch(0).position))
					{
						Buttons[i].Active = !Buttons[i].Active;

						if(i == 2)
						{
							//CAMBIO DE IDIOMA
							ChangeLanguage();
						}
					}
				}
			}
		}
	}

	void OnGUI()
	{
		for(int i = 0; i < Buttons.Length; i++)
		{
			Buttons[i].DrawMe();
		}
	}

	void ChangeLanguage()
	{
		Debug.Log("CAMBIAMOS IDIOMA");
		Debug.Log(isEnglish);

		if(isEnglish)
		{
			AtlasButton.TextureToDraw = Spanish;
			isEnglish = false;
		}
		else
		{
			AtlasButton.TextureToDraw = English;
			isEnglish = true;
		}
	}
}

[System.Serializable]
public class AtlasButton
{
	public string Name;

	public bool Active;

	public Vector2 BaseOffset, ActiveOffset;

	public Rect ButtonRect;

	public static Texture2D TextureToDraw;

	public Rect MainRect;

	public AtlasButton()
	{

	}

	public void DrawMe()
	{
		if(Active == true)
		{
			GUI.BeginGroup(ButtonRect);

			// The group clips drawing to ButtonRect, so the offset chooses which part of the atlas
			// shows through.
			GUI.DrawTexture(new Rect(ActiveOffset.x, ActiveOffset.y, MainRect.width, MainRect.height), TextureToDraw);

			GUI.EndGroup();
		}
		else
		{
			GUI.BeginGroup(ButtonRect);
			
			GUI.DrawTexture(new Rect(BaseOffset.x, BaseOffset.y, MainRect.width, MainRect.height), TextureToDraw);

			GUI.EndGroup();
		}
	}
}
