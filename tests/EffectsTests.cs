using UnityEngine;
using Xunit;

public class EffectsTests : GameTest
{
	[Fact]
	public void ParticleStartPrewarmsItsEmitter()
	{
		var go = Obj("Smoke");
		var emitter = go.AddComponent<ParticleEmitter>();
		emitter.maxEmission = 10;
		go.AddComponent<ParticleStart>();
		Engine.Frame();
		Assert.Equal(70, emitter.particleCount);
	}
}
