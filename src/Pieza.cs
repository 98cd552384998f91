/*
 * A draggable puzzle piece. A left-button press whose ray hits an object named after this piece's
 * symbol starts a drag that follows the cursor in the piece's own z plane. Releasing the button
 * over such an object asks the object named Altar to check the drop. Picking up a piece that was
 * snapped tells the altar to lower its count. The altar calls BackToStart and Encajar to reset a
 * piece or mark it as snapped.
 */
using UnityEngine;

public class Pieza : MonoBehaviour
{
    private Transform thisTransform;
    public enum Simbolos
    {
        Triangulo, Cuadrado, Equis
    }
    public Simbolos Simbolo;
    public Vector3 StartPosition;
    public Vector3 LastPosition;
    private bool Drag;
    private GameObject Altar;
    private bool Encajada;

	// Use this for initialization
	void Start ()
    {
        thisTransform = transform;
        StartPosition = thisTransform.position;
        // The object is renamed to its symbol so raycast hits can be matched by name. Two pieces
        // sharing a symbol would both react to a hit on either one.
        gameObject.name = Simbolo.ToString();
        Drag = false;
        // The altar is looked up by name once, and all calls to it go through SendMessage.
        Altar = GameObject.Find("Altar");
        Encajada = false;
    }
	
	// Update is called once per frame
	void Update ()
    {
        if (Input.GetMouseButtonDown(0))
        {
            Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
            RaycastHit hit;
            if (Physics.Raycast(ray, out hit))
            {
                if (hit.transform.gameObject.name == Simbolo.ToString())
                {
                    Drag = true;
                    // The piece's world z is passed as the depth for the screen-to-world
                    // conversion, and z is then kept unchanged.
                    Vector3 pos = Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, thisTransform.position.z));
                    thisTransform.position = new Vector3(pos.x, pos.y, thisTransform.position.z);
                    LastPosition = pos;

                    // Lifting a snapped piece decrements the altar's count first, keeping the
                    // count equal to the number of snapped pieces.
                    if (Encajada)
                    {
                        Altar.SendMessage("Desencajar");
                        Encajada = false;
                    }
                }
            }
        }

        if (Drag)
        {
            Vector3 pos = Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, thisTransform.position.z));
            thisTransform.position = new Vector3(pos.x, pos.y, thisTransform.position.z);
            LastPosition = pos;
        }
        // The drag ends only when the release ray hits a matching object. A release anywhere else
        // leaves Drag set, and the piece keeps following the cursor.
        if (Input.GetMouseButtonUp(0))
        {
            Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
            RaycastHit hit;
            if (Physics.Raycast(ray, out hit))
            {
                if (hit.transform.gameObject.name == Simbolo.ToString())
                {
                    Drag = false;
                    // The altar may snap this piece into a hole and call Encajar on it.
                    Altar.SendMessage("ComprobarFicha", this);

                    
                }
            }
        }	
	}

    public void BackToStart()
    {
        thisTransform.position = StartPosition;
        Encajada = false;
    }

    /// <summary>
    /// Called by the altar after snapping; the flag makes the next pickup send Desencajar.
    /// </summary>
    public void Encajar()
    {
        UPSound.PlayOneShot("Audio/About", 0.7f);
        Encajada = true;
    }

    public void MinigameCompleted()
    {
        GameSaveSystem.SaveObjectState(gameObject.name, SaveObject.States.DESTROY);
    }
}
