/*
 * Opening records the door as destroyed in the save system under its object name, then removes it
 * from the scene.
 */
using UnityEngine;

public class LockedDoor : MonoBehaviour {

    public void Open()
    {
        GameSaveSystem.SaveObjectState(gameObject.name, SaveObject.States.DESTROY);
        Destroy(gameObject);
    }
}
