using UnityEngine;

public class Interruptor : MonoBehaviour {

	public PackedSprite Sprite;
	
	// Update is called once per frame
	void Update () {
	
	}
	
	/// <summary>
	/// Restoring a saved active switch replays animation 0.
	/// </summary>
	public void SavedAsActive(){
		Activate();
	}
	
	
	public void Activate(){
		Sprite.PlayAnim(0);
	}
	
	public void Deactivate(){
		Sprite.PlayAnim(1);
	}
}
