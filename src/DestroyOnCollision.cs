/*
 * On its first collision, waits 10 seconds, then hands the controller and camera over to the next
 * projectile or, if there is none, reloads the current scene. In both cases it resets the camera
 * and destroys itself.
 */
using UnityEngine;
using System.Collections;

public class DestroyOnCollision : MonoBehaviour {
    public Transform NextTarget;
    public Collider NextCollider;
    public SeguirXY Camara;
    public AngryMapli Controller;
    public Transform BallPosition;
    private bool DestroyFired;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
    void OnCollisionEnter(Collision col)
    {
        if (!DestroyFired)
        {
            Debug.Log("GOLPETAZO");
            // The flag is set before the coroutine starts, so later collisions cannot start a
            // second timer.
            DestroyFired = true;
            StartCoroutine("Destroy");
        }
    }

    IEnumerator Destroy()
    {
        yield return new WaitForSeconds(10.0f);
        if (NextTarget)
        {
            Controller.MapliCollider = NextCollider;
            Camara.target = NextTarget.transform;
            // The next object is parented to and moved onto BallPosition before the controller
            // takes over its rigidbody and transform, and then the controller is reset.
            NextTarget.parent = BallPosition;
            NextTarget.position = BallPosition.position;
            Controller.Mapli = NextTarget.rigidbody;
            Controller.MapliT = NextTarget.transform;
            Controller.Reset();
        }
        else
        {
            Application.LoadLevel(Application.loadedLevelName);
        }
        Camara.Reset();
            // Called with an argument, this resolves to Unity's Destroy rather than the coroutine
            // of the same name.
            Destroy(gameObject);
    }


}
