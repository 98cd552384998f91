using UnityEngine;
using Xunit;

public class MiniGameTests : GameTest
{
	[Fact]
	public void TiltCraftSpeedsUpByItselfAndWithEnergyAndIsSteeredWithinItsLane()
	{
		var craft = Add<Accelerometer>("Craft", setUp: a => { a.LeftMin = -3; a.RightMin = 3; });
		Engine.SetAcceleration(new Vector3(0, -0.5f, 0));
		Engine.RunSeconds(2);
		Assert.InRange(craft.FrontSpeed, 0.315f, 0.325f);
		Assert.Equal(3, craft.transform.position.x);
		float y = craft.transform.position.y;
		craft.gameObject.SendMessage("Energy");
		Engine.Frame();
		Assert.Equal(0.82f * 0.02f * 20, craft.transform.position.y - y, 3);
		Engine.SetAcceleration(new Vector3(0, 1, 0));
		Engine.RunSeconds(1);
		Assert.Equal(-3, craft.transform.position.x);
	}

	[Fact]
	public void TiltCraftRestartsAtOnceAtTheEndAndAfterAFadeWhenItCrashes()
	{
		Engine.RegisterLevel("Tilt", () => Add<Accelerometer>("Craft"));
		Engine.LoadLevel("Tilt");
		var craft = GameObject.Find("Craft");
		Engine.RunSeconds(1);
		var gem = Obj("Energia"); gem.tag = "Energia";
		craft.SendMessage("OnTriggerEnter", gem.AddComponent<BoxCollider>());
		Engine.Frame();
		Assert.Null(GameObject.Find("iTween Camera Fade"));
		craft.SendMessage("OnTriggerEnter", Obj("Rock").AddComponent<BoxCollider>());
		Engine.RunSeconds(1);
		Assert.True(craft);
		Assert.Equal(0.5f, GameObject.Find("iTween Camera Fade").GetComponent<GUITexture>().color.a, 1);
		Engine.RunSeconds(1.1f);
		Assert.False(craft);
		craft = GameObject.Find("Craft");
		Assert.InRange(craft.transform.position.y, 0f, 1f);
		Engine.Frame();
		craft.SendMessage("OnTriggerEnter", Obj("End").AddComponent<BoxCollider>());
		Engine.Frame();
		Assert.False(craft);
		Assert.True(GameObject.Find("Craft"));
	}
}
