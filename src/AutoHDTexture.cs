using UnityEngine;

public class AutoHDTexture : MonoBehaviour {

	public string World;
	public string Name;
	UITexture thisTexture;
	public bool Sector;

	// Use this for initialization
	void Start () {
		
		// Only wide screens swap; elsewhere the assigned texture stays as is.
		if (Screen.width>1800)
		{
			//Caso de mapa especial para textura dinámica
			if (Sector)
			{	
				// Comparing names skips reloading when the HD texture is already in place.
				if (renderer.material.mainTexture.name != Name)
				{
					renderer.material.mainTexture = Resources.Load("SectoresHD/"+World+"/"+Name,typeof(Texture2D)) as Texture2D;
				}
			}
			else//Resto de casos
			{
				thisTexture = GetComponent<UITexture>();
				
				if (thisTexture)
				{
					if (thisTexture.material.mainTexture.name != Name)
					{
						thisTexture.material.mainTexture = Resources.Load("FondosHD/"+Name,typeof(Texture2D)) as Texture2D;
					}
				}
				else
				{
					renderer.material.mainTexture = Resources.Load("FondosHD/"+Name,typeof(Texture2D)) as Texture2D;
				}
				
			}	
		}
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}	
	
}
