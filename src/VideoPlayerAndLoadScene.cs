using UnityEngine;

/// <summary>
/// Plays a full-screen video and then loads another level. BlockTouch chooses whether a touch can
/// cancel the video. While this object exists, OnGUI covers the screen with Background.
/// </summary>
public class VideoPlayerAndLoadScene : MonoBehaviour 
{
	public string VideoName;
	public string ToLoadLevel;
	public Texture2D Background;
	public bool BlockTouch;
	// Use this for initialization
	void Start () 
	{
		if(BlockTouch)
			iPhoneUtils.PlayMovie(VideoName + ".mp4", Color.black, iPhoneMovieControlMode.Hidden);
		else 
			iPhoneUtils.PlayMovie(VideoName + ".mp4", Color.black, iPhoneMovieControlMode.CancelOnTouch);
		// The level load is requested right after the video call returns.
		Application.LoadLevel(ToLoadLevel);
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}

	private void OnGUI()
	{
		GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), Background);
	}
}
