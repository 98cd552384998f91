/*
 * Makes the NGUI button's enabled state follow its collider, dimming the tween target's colour
 * while disabled.
 */
using UnityEngine;

[AddComponentMenu("NGUI/Interaction/Button")]
public class UIButton : UIButtonColor
{
	public bool isEnabled
	{
		get
		{
			Collider collider = base.collider;
			return collider && collider.enabled;
		}
		set
		{
			Collider collider = base.collider;
			if (!collider)
			{
				return;
			}
			// Setting the current value does nothing, so no tween restarts.
			if (collider.enabled != value)
			{
				collider.enabled = value;
				this.UpdateColor(value, false);
			}
		}
	}

	protected override void Start()
	{
		base.Start();
		if (!this.isEnabled)
		{
			this.UpdateColor(false, true);
		}
	}

	/// <summary>
	/// Disabled scales RGB by 0.65, so white becomes (0.65, 0.65, 0.65) with alpha kept. Immediate
	/// skips the 0.15 s tween.
	/// </summary>
	private void UpdateColor(bool shouldBeEnabled, bool immediate)
	{
		if (this.tweenTarget)
		{
			Color color = base.defaultColor;
			if (!shouldBeEnabled)
			{
				color.r *= 0.65f;
				color.g *= 0.65f;
				color.b *= 0.65f;
			}
			TweenColor tweenColor = TweenColor.Begin(this.tweenTarget, 0.15f, color);
			if (immediate)
			{
				tweenColor.color = color;
				tweenColor.enabled = false;
			}
		}
	}
}
