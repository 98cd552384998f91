using UnityEngine;

/// <summary>
/// Awake and Update are empty, so attaching this changes nothing.
/// </summary>
public class GenerationQuality : MonoBehaviour
{
    void Awake()
    {
    
    }
	
	// Update is called once per frame
	void Update () 
    {
	
	}

}
