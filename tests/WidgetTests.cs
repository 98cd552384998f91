using UnityEngine;
using Xunit;

public class WidgetTests : GameTest
{
	[Fact]
	public void UIButtonIsDimmedWhileItsColliderIsOffAndBrightensWhenEnabled()
	{
		Color normal = new Color(1f, 0.8f, 0.4f, 1f), dimmed = new Color(0.65f, 0.52f, 0.26f, 1f);
		var button = Add<UIButton>("Play", setUp: b => { b.gameObject.AddComponent<UISprite>().color = normal; b.gameObject.AddComponent<BoxCollider>().enabled = false; });
		var sprite = button.GetComponent<UISprite>();
		Engine.Frame();
		Assert.Equal(dimmed.ToString(), sprite.color.ToString());
		button.isEnabled = true;
		Engine.RunSeconds(0.2f);
		Assert.True(button.collider.enabled);
		Assert.Equal(normal.ToString(), sprite.color.ToString());
		button.isEnabled = false;
		Engine.RunSeconds(0.2f);
		Assert.False(button.collider.enabled);
		Assert.Equal(dimmed.ToString(), sprite.color.ToString());
	}

	[Fact]
	public void InterruptorPlaysItsOnAnimationWhenSavedAsActiveAndItsOffOneWhenDeactivated()
	{
		var lever = Add<Interruptor>("Lever", setUp: i => i.Sprite = i.gameObject.AddComponent<PackedSprite>());
		lever.gameObject.SendMessage("SavedAsActive");
		Assert.Equal(0, lever.Sprite.CurAnimIndex);
		Assert.True(lever.Sprite.Animating);
		lever.Deactivate();
		Assert.Equal(1, lever.Sprite.CurAnimIndex);
	}
}
