using UnityEngine;
using Xunit;

public class CameraTests : GameTest
{
	[Fact]
	public void CameraAccelerometerKeepsItsHeightAboveTheTarget()
	{
		var craft = Obj("Craft", 0, 2);
		var cam = Add<CameraAccelerometer>("Cam", 5, 7, c => c.Target = craft.transform);
		Engine.Frame();
		craft.transform.position = new Vector3(3, 10, 0);
		Engine.Frame();
		Assert.Equal(new Vector3(5, 15, 0), cam.transform.position);
	}

	[Fact]
	public void LuzFollowsThePlayerWithinTheSceneBounds()
	{
		MainCamera();
		var player = Obj("Clippox", 10, 5);
		var scene = Obj("Scene");
		var luz = Add<Luz>("Luz", setUp: l => l.ScenePosition = scene.transform);
		Engine.Frame();
		Assert.Equal(new Vector3(10, 5, 0), luz.transform.position);
		player.transform.position = new Vector3(500, -500, 0);
		Engine.Frame();
		float right = 70 - 5 * Camera.main.aspect;
		Assert.Equal(new Vector3(right, -35, 0), luz.transform.position);
	}

	[Fact]
	public void MapliFollowTracksItsTargetUntilFired()
	{
		MapliFollow.Fired = false;
		var mapli = Obj("Mapli", 1, 2);
		var cam = Add<MapliFollow>("Cam", setUp: f => f.target = mapli.transform);
		Engine.Frame();
		Assert.Equal(new Vector3(1, 2, -59), cam.transform.position);
		MapliFollow.Fired = true;
		mapli.transform.position = new Vector3(8, 8, 0);
		Engine.Frame();
		MapliFollow.Fired = false;
		Assert.Equal(new Vector3(1, 2, -59), cam.transform.position);
	}

	[Fact]
	public void LineTestDrawsFromItselfToItsDestination()
	{
		var end = Obj("End", 4, 3, 9);
		var go = Obj("Line", 1, 1, 2);
		var line = go.AddComponent<LineRenderer>();
		go.AddComponent<LineTest>().Destino = end.transform;
		Engine.Frame();
		Assert.Equal(new Vector3(1, 1, 2), line.positions[0]);
		Assert.Equal(new Vector3(4, 3, 2), line.positions[1]);
	}
}
