/*
 * On enable, shows the Texto entry for the saved language on the Latin or Japanese label and
 * blanks the other label. OnDisable blanks the Japanese label.
 */
using UnityEngine;

public class NGUIText : MonoBehaviour {
	
	public string[] Texto;
	
	int Idioma;
	
	public UILabel LabelJapo;
	public UILabel LabelLat;
	
	void OnEnable()
	{
		Idioma=0;
		
		// With no current user, user 0's saved language is used. If user 0 has none, the system
		// language maps Spanish to 1, French to 2, Japanese to 3 and anything else to 0.
		if(GameSaveSystem.GetCurrentUser() == string.Empty) {
			if(!PlayerPrefs.HasKey(GameSaveSystem.NameForUser(0)+"Language")) 
			{
				if (Application.systemLanguage.ToString()=="Spanish")
				{
					Idioma = 1;
				}
				else if (Application.systemLanguage.ToString()=="French")
				{
					Idioma = 2;
				}
				else if (Application.systemLanguage.ToString()=="Japanese")
				{
					Idioma = 3;
				}
				else
				{
					Idioma = 0;
				}						
				
			}
			else
			{
				Idioma = PlayerPrefs.GetInt(GameSaveSystem.NameForUser(0)+"Language");
			}
		} else {
			Idioma = PlayerPrefs.GetInt(GameSaveSystem.GetCurrentUser()+"Language");
		}
		
		if (Idioma!=3) // 3 es JAPON
		{
			// Texto needs entries for indices 0 to 3; Japanese text goes on LabelJapo.
			LabelLat.text = Texto[Idioma];
			LabelJapo.text = string.Empty;
		}
		else
		{
			LabelJapo.text = Texto[3];
			LabelLat.text = string.Empty;
		}
		
	}
	
	void OnDisable()
	{
		if(Idioma==3){ // 3 es JAPON
			LabelJapo.text = string.Empty;
		}
	}
}
