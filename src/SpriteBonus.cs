/*
 * On every enable, points the shared reference atlas at the HD thumbnail atlas on screens wider
 * than 1800, and shows the "bonus{ID}_min" sprite when the per-user unlock key that BonusImage
 * checks exists or Unlocked is set.
 */
using UnityEngine;

public class SpriteBonus : MonoBehaviour {
	public int BonusID;
	UISprite PSprite;
	public bool Unlocked;
	public UIAtlas ReferenceAtlas;
	// Use this for initialization
	void OnEnable () 
	{
		PSprite = GetComponent<UISprite>();
		
        if (Screen.width > 1800)
		{
			UIAtlas LoadedAtl = Resources.Load("AtlasHD/BonusMinHD/AtlasBonusMinHD", typeof (UIAtlas)) as UIAtlas;
			ReferenceAtlas.replacement = LoadedAtl;
	
		}
		if (PlayerPrefs.HasKey(GameSaveSystem.GetCurrentUser()+"BonusImage" + BonusID.ToString ()) || Unlocked)
		{
			PSprite.spriteName  = "bonus"+BonusID+"_min";
		}
	}
	
	void Update () {
	
	}
}
