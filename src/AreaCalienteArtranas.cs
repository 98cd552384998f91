using UnityEngine;

/// <summary>
/// Trigger zone that tells the creature whether the player, matched by object name, is inside.
/// </summary>
public class AreaCalienteArtranas : MonoBehaviour 
{
	
	public ArtranaParent tArtrana;
	
	// Use this for initialization
	void Start () 
	{
		// Starts as outside, which also forces the creature into OutofRangue.
		tArtrana.DeActivateInside();
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}
	
	void OnTriggerEnter (Collider hit)
    {
        if (hit.gameObject.name == "Clippox")
		{
			tArtrana.ActivateInside();
		}
	}
	
	void OnTriggerExit (Collider hit)
    {
    	if (hit.gameObject.name == "Clippox")
		{			
			tArtrana.DeActivateInside();
		}
	}
}
