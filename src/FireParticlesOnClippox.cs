/*
 * After TiempoHastaMuerte seconds, turns off both particle emitters. The object itself stays, and
 * the check keeps repeating every frame.
 */
using UnityEngine;

public class FireParticlesOnClippox : BaseAI {

    public ParticleEmitter Emisor1;
    public ParticleEmitter Emisor2;
    public float TiempoHastaMuerte;
	// Use this for initialization
	void Start ()
    {
        ChangeState(WaitForDestroy, TiempoHastaMuerte);
	}
	
	// Update is called once per frame
	void Update () {
        if (stateAction != null)
        stateAction();
	}

    void WaitForDestroy()
    {
        if (TimeScale > 1)
        {
            // Turning emit off stops new particles only; particles already emitted play out their
            // lifetime.
            Emisor1.emit = false;
            Emisor2.emit = false;
        }
    }
}
