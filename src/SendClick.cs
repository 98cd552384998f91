using UnityEngine;

/// <summary>
/// Passes an NGUI press on to the receiver's Press method by name.
/// </summary>
public class SendClick : MonoBehaviour {
	public GameObject Reciever;
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}


    /// <summary>
    /// NGUI calls this on both press and release, so Press is sent twice per tap. BonusImage.Press
    /// ignores the second call because FullScreen is already true.
    /// </summary>
    void OnPress(bool pressed)
    {
        Reciever.SendMessage("Press");
    }
}
