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
}
