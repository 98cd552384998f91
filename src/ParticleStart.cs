using UnityEngine;

public class ParticleStart : MonoBehaviour {		
	
	private	ParticleEmitter emiter;
	
	// Use this for initialization
	void Start () {
		emiter = particleEmitter;
		
		// Advances the emitter seven seconds in total so it starts already populated.
		emiter.Simulate(2);
		emiter.Simulate(2);
		emiter.Simulate(3);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
