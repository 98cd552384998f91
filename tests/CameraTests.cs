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

	[Fact]
	public void SeguirXYShowsItsDestinationComesBackThenFollowsWhileFired()
	{
		MapliFollow.Fired = true;
		var player = Obj("Player", -2, 0);
		var end = Obj("Destino", 4, 0);
		var eye = Add<SeguirXY>("Eye", setUp: s => { s.target = player.transform; s.DestinoFinal = end.transform; s.TiempoRecorrido = 1; });
		Engine.RunSeconds(0.5f);
		player.transform.position = new Vector3(-5, 1, 0);
		Engine.RunSeconds(0.52f);
		Assert.Equal(new Vector3(4, 0, 0), eye.transform.position);
		Engine.RunSeconds(0.5f);
		Assert.Equal(new Vector3(2, 0, 0), eye.transform.position);
		Engine.RunSeconds(0.6f);
		Assert.Equal(new Vector3(-3, 1, 0), eye.transform.position);
		MapliFollow.Fired = false;
		player.transform.position = new Vector3(10, 3, 0);
		Engine.Frame();
		Assert.Equal(new Vector3(-3, 1, 0), eye.transform.position);
	}

	[Fact]
	public void LuciernagaFliesToAWaypointOnlyWhileItIsSeen()
	{
		var cam = MainCamera(100, 100);
		var waypoint = Obj("Waypoint", 5, 0);
		var fly = Add<Luciernaga>("Luciernaga", setUp: l => { l.gameObject.AddComponent<MeshRenderer>(); l.WayPoints = new[] { waypoint.transform }; l.VelocidadVuelo = 1; });
		Engine.RunSeconds(1);
		Assert.Equal(Vector3.zero, fly.transform.position);
		cam.transform.position = new Vector3(0, 0, -10);
		Engine.RunSeconds(0.5f);
		Assert.InRange(fly.transform.position.x, 0.5f, 4.5f);
		Assert.Equal(180, fly.transform.eulerAngles.y, 1);
		Engine.RunSeconds(0.6f);
		Assert.Equal(waypoint.transform.position, fly.transform.position);
	}
}
