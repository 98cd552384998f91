using UnityEngine;
using Xunit;

public class InputTests : GameTest
{
	static InputSystem MakeInput()
	{
		return Add<InputSystem>("Input", setUp: i =>
		{
			i.Precision = 0.2f;
			i.RectButtonsTap = new[] { new Rect(0, 0, 50, 50) };
			i.ButtonsHold = new[] { new Button(new Rect(50, 0, 50, 50)) { HoldTime = 0.1f } };
			i.Gestures = new[] { new Gesture { Name = "Up", Type = Gesture.Types.Up, MaxDistance = 500, MixDistance = 30 } };
		});
	}

	static void Touch(float x, float y, TouchPhase phase) { Engine.SetTouches(new Touch(0, new Vector2(x, y), phase)); Engine.Frame(); }

	[Fact]
	public void ATapInsideATapButtonActivatesIt()
	{
		var input = MakeInput();
		Engine.Frame();
		Touch(100, 100, TouchPhase.Began);
		Touch(102, 101, TouchPhase.Ended);
		Assert.True(input.ButtonsTap[0].Active);
		Assert.False(input.ButtonsTap[0].Active);
	}

	[Fact]
	public void AStationaryTouchHeldLongEnoughActivatesAHoldButton()
	{
		var input = MakeInput();
		Engine.Frame();
		Touch(360, 100, TouchPhase.Began);
		for (int i = 0; i < 8; i++) Touch(360, 100, TouchPhase.Stationary);
		Assert.True(input.ButtonsHold[0].Active);
	}

	[Fact]
	public void ASlowLongSwipeUpIsAGestureNotATap()
	{
		var input = MakeInput();
		Engine.Frame();
		Touch(100, 100, TouchPhase.Began);
		for (int i = 0; i < 8; i++) Touch(100, 120, TouchPhase.Moved);
		Touch(100, 200, TouchPhase.Ended);
		Assert.True(input.Gestures[0].Active);
		Assert.False(input.ButtonsTap[0].Active);
	}
}
