/*
 * Destroys its own object once DestroyTime seconds have passed since it was last enabled.
 */
using UnityEngine;

public class Particle : BaseAI {
    public float DestroyTime;

	// Use this for initialization
    void OnEnable()
    {
        ChangeState(ParticleDestroy, DestroyTime);
    }
	void Update ()
    {
        // There is no null check here; OnEnable sets the state before the first Update.
        stateAction();	
	}

    void ParticleDestroy()
    {
        if (TimeScale > 1)
        {
            Destroy(gameObject);
        }
    }
}
