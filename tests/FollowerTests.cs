using UnityEngine;
using Xunit;

public class FollowerTests : GameTest
{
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
