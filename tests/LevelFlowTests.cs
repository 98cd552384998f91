using UnityEngine;
using Xunit;

public class LevelFlowTests : GameTest
{
	[Fact]
	public void LevelLabelShowsTheSceneName()
	{
		Engine.RegisterLevel("B1", () => Add<Level>("Label"));
		Engine.LoadLevel("B1");
		Engine.Frame();
		Assert.True(Shown("B1"));
	}

	[Fact]
	public void NoDestruirKeepsItsObjectAcrossALevelLoad()
	{
		Engine.RegisterLevel("A", () => { Add<NoDestruir>("Keep"); Obj("Gone"); });
		Levels("B");
		Engine.LoadLevel("A");
		Engine.Frame();
		Application.LoadLevel("B");
		Engine.Frame();
		Assert.Equal("B", Application.loadedLevelName);
		Assert.NotNull(GameObject.Find("Keep"));
		Assert.Null(GameObject.Find("Gone"));
	}

	[Fact]
	public void ToLevelWithTimeLoadsItsLevelAfterItsTime()
	{
		Levels("Intro", "Menu");
		Engine.LoadLevel("Intro");
		Add<ToLevelWithTime>("Timer", setUp: t => { t.time = 1f; t.Level = "Menu"; });
		Engine.RunSeconds(0.9f);
		Assert.Equal("Intro", Application.loadedLevelName);
		Engine.RunSeconds(0.2f);
		Assert.Equal("Menu", Application.loadedLevelName);
	}

	[Fact]
	public void DestroyOnLowPowerRemovesItsObjectOnOldDevicesOnly()
	{
		iPhoneSettings.generation = iPhoneGeneration.iPhone3GS;
		Add<DestroyOnLowPower>("Rain");
		iPhoneSettings.generation = iPhoneGeneration.iPad2Gen;
		Engine.Frame();
		Assert.NotNull(GameObject.Find("Rain"));
		iPhoneSettings.generation = iPhoneGeneration.iPhone3GS;
		Add<DestroyOnLowPower>("Snow");
		Engine.Frame();
		Assert.Null(GameObject.Find("Snow"));
	}

	[Fact]
	public void GarbageCollectManagerCollectsEveryFrameFreqFrames()
	{
		Add<GarbageCollectManager>("GC", setUp: g => g.frameFreq = 5);
		int before = System.GC.CollectionCount(2);
		Engine.Frames(10);
		Assert.True(System.GC.CollectionCount(2) >= before + 2);
	}

	[Fact]
	public void DestruirSonidoStopsTheLevelSound()
	{
		Obj("Sonido").AddComponent<AudioSource>();
		Add<DestruirSonido>("Menu");
		Engine.Frame();
		Assert.Null(GameObject.Find("Sonido"));
	}
}
