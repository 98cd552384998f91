using UnityEngine;

public class FocusAtStart : MonoBehaviour {

    //CAMERA STUFF
    private  CamaraSeguir _camera;
    public	 float FocusTime;
    public	 float FocusDistance;
    public   Transform FocusPoint;
    private  float StartTime;
    //jefe
    public ArtranacaIA ArtranaJefe;
    public GameObject Clippox;

	// Use this for initialization
	void Start () {
        StartTime = Time.time;
	}
	
	// Update is called once per frame
	void Update () {
        //Por alguna razon hay que esperar unos milisegundos para encontrar la camara
       if(Time.time > StartTime + 0.2f ){
     
            // Searched every frame until found; without the camera nothing happens and the object
            // stays.
            GameObject camara = GameObject.Find("CamaraNivel");
            if (camara)
                _camera = camara.GetComponent<CamaraSeguir>();
            if (_camera)
            {
                //Focus stuff
                _camera.CenterAtPoint2(FocusTime, FocusPoint.position, FocusDistance);
                if (ArtranaJefe)
                {
                    ArtranaJefe.Rugir();
                }

                // Destroying the object makes the focus and the roar happen once.
                Destroy(this.gameObject);
            }
        }
	}

}
