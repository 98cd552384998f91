using UnityEngine;

/// <summary>
/// Timed scene change: once Time.time passes StartTime + time seconds, loads the scene named Level.
/// </summary>
public class ToLevelWithTime : MonoBehaviour
{
    public float time;
    public string Level;
    private float StartTime;
    public bool DestroyClippox;
    
	// Use this for initialization
	void Start () {
		StartTime = Time.time;
	}
	
	// Update is called once per frame
	void Update ()
    {
        if (Time.time > StartTime + time)
        {
            Application.LoadLevel(Level);
        }
	}
}
