using UnityEngine;

public class AreaMuyCaliente : MonoBehaviour 
{
	public ArtranaParent tArtrana;
	// Use this for initialization
	void Start () 
	{
	
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}
	
	void OnTriggerEnter (Collider hit)
    {
    	// Matched by tag, unlike the outer zone; the creature drops at once and, with fastAtack
    	// set, climbs straight back up.
    	if (hit.transform.tag == "Clippox")
		{
			tArtrana.ActivateFastAtack();
			tArtrana.ChangeState(tArtrana.GoDown, 0.2f);
		}
	}
}
