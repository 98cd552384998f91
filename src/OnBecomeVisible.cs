using UnityEngine;

/// <summary>
/// Stops ZoomOut growing the camera while this or another edge object is on screen.
/// </summary>
public class OnBecomeVisible : MonoBehaviour {
	
	public CamaraSeguir camaraSeguir ;
	public int Lado ;
	private bool Visible;
	// Edge objects on screen, counted over every instance, as they share the one camera.
	private static int Visibles;
	// Use this for initialization
	void Start () {
	
	}
	
	void Update () {
		if (Visibles > 0) {
			camaraSeguir.CouldZoomMore = false;
		}
		else {
			camaraSeguir.CouldZoomMore = true;
		}
	}
	void OnBecameVisible(){
		// Lado only labels the log.
		Debug.Log ("VISIBLEEEEE "  + Lado);
		Visibles++;
		Visible = true;
	}
	void OnBecameInvisible(){
		Debug.Log ("INVISIBLEEEEE");
		Visibles--;
		Visible = false;
	}
	void OnDestroy(){
		if (Visible) {
			Visibles--;
		}
	}
}
