/*
 * Each frame while unpaused, a touch that ends above the bottom 30% of the screen is raycast from
 * the main camera. Hitting an Enemigo-tagged object stores it and sets RayActived, which this
 * class never clears.
 */
using UnityEngine;

public class RayInputFire : MonoBehaviour {

	[HideInInspector]
	public Transform Enemigo;
	[HideInInspector]
	public bool RayActived;
	bool Fired;
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		
    if (!PauseManager.Pause) {
		for (int i=0;i<Input.touchCount;i++)
		{
				if (Input.touches[i].phase == TouchPhase.Ended)
				{
					if (Input.touches[i].position.y > Screen.height*0.3f)
					{
					RaycastHit hit;
						Ray ray = Camera.main.ScreenPointToRay(Input.touches[i].position);	
						if(Physics.Raycast(ray,out hit))
						{
							if (hit.transform.tag == "Enemigo")
							{
								Enemigo = hit.transform;
								RayActived = true;
							}
						}
					}
				}
		}
    }
	}
}
