using UnityEngine;

public class CentrarYEntrarGaspa : MonoBehaviour {
	
	CamaraSeguir _camera;
	
	public float FocusTime;
	public float FocusDistance;
	public Transform FocusPoint;
	
	public GaspaJefe Gaspa;
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	/// <summary>
	/// One-shot trigger. It focuses the camera, starts the boss entry and removes itself; if no
	/// CamaraSeguir is found, it stays for the next entry.
	/// </summary>
	void OnTriggerEnter() {
		// Get the camera GameObject
		_camera = GameObject.Find("CamaraNivel").GetComponent<CamaraSeguir>();
		
		if(_camera) {
			_camera.CenterAtPoint2(FocusTime, FocusPoint.position, FocusDistance);
			if(Gaspa)
				Gaspa.EntrarTrigger();
				
			Destroy(gameObject);
		}
	}
}
