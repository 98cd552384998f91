/*
 * Points the reference atlas at an HD background atlas above 1800 pixels wide, otherwise at
 * BackgroundAtlas.
 */
using UnityEngine;

public class AutoBackground : MonoBehaviour {
	
	public UIAtlas ReferenceAtlas;
	public UIAtlas BackgroundAtlas;
	
	void Start () {
		if(Screen.width > 1800){
			ReferenceAtlas.replacement = Resources.Load("AtlasHD/FondoBonusHD", typeof(UIAtlas)) as UIAtlas;
		} else{
			ReferenceAtlas.replacement = BackgroundAtlas;
		}
	}
	
	void Update () {
	}
}
