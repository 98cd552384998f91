using UnityEngine;

/// <summary>
/// Keeps the vertical gap to Target measured at start. X and z never change.
/// </summary>
public class CameraAccelerometer : MonoBehaviour {
	private Transform thisTransform;
	public Transform Target;
	private float DeltaPosition;
	// Use this for initialization
	void Start () {
		thisTransform = transform;
		DeltaPosition = thisTransform.position.y - Target.position.y;
	}
	
	// Update is called once per frame
	void Update () {
		thisTransform.position = new Vector3(thisTransform.position.x , Target.position.y + DeltaPosition, thisTransform.position.z);
	}
}
