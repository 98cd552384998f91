/*
 * Restores a saved-open platform and activates its linked Interruptor.
 */
using UnityEngine;

public class PlatformRecieveSave : MonoBehaviour
{
	public PlatformMove  MoveScript;
	public Interruptor interruptor;

	public void SavedAsActive()
	{
		MoveScript.SavedAsActive();
		interruptor.Activate();
	}
}
