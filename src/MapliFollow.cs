using UnityEngine;

public class MapliFollow : MonoBehaviour {

    /// <summary>
    /// Static, so setting Fired stops every MapliFollow at once.
    /// </summary>
    public static bool Fired = false;

    public Transform target;

    private Transform thisTransform;
	// Use this for initialization
	void Start () 
    {
        thisTransform = transform;
	}
	
	// Update is called once per frame
	void Update () {
        if (!Fired)
        {
            thisTransform.position = new Vector3(target.position.x, target.position.y, -59f);
        }
	}
}
