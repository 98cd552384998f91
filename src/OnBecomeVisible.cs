using UnityEngine;

/// <summary>
/// Stops ZoomOut growing the camera while this edge object is on screen.
/// </summary>
public class OnBecomeVisible : MonoBehaviour {
	
	public CamaraSeguir camaraSeguir ;
	public int Lado ;
	private bool Visible;
	// Use this for initialization
	void Start () {
	
	}
	
	void Update () {
		if (Visible) {
			camaraSeguir.CouldZoomMore = false;
		}
		else {
			camaraSeguir.CouldZoomMore = true;
		}
	}
	void OnBecameVisible(){
		// Lado only labels the log.
		Debug.Log ("VISIBLEEEEE "  + Lado);
		Visible = true;
	}
	void OnBecameInvisible(){
		Debug.Log ("INVISIBLEEEEE");
		Visible = false;
	}
}
