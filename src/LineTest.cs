/*
 * Draws a line from this object to Destino. The end point is updated each frame with Destino's x
 * and y but this object's z, so the line stays in one depth plane.
 */
using UnityEngine;

public class LineTest : MonoBehaviour {

    private Transform thisTransform;
    public Transform Destino;
    private LineRenderer Linea;

	// Use this for initialization
	void Start ()
    {
        thisTransform = transform;
        Linea = (LineRenderer)GetComponent("LineRenderer");

        // Point 0 is set only once here, so it does not follow this object if the object moves
        // later.
        Linea.SetPosition(0, thisTransform.position);
	}
	
	// Update is called once per frame
	void Update ()
    {
            if (Destino != null)
            {
                Linea.SetPosition(1,new Vector3( Destino.position.x,Destino.position.y,thisTransform.position.z));
            }
	}
}
