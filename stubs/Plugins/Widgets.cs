// Replacement for the GUI widget add-on (NGUI subset): labels, sprites, textures, atlases, fonts, button colour and colour tween, written from the scripts' calls.
using UnityEngine;

/// <summary>An atlas of sprites; an asset loadable with Resources.Load(path, typeof(UIAtlas)).</summary>
public class UIAtlas : UnityEngine.Object
{
	UIAtlas replacementAtlas;

	/// <summary>The atlas this one redirects to: widgets using this atlas draw with that one. Never itself.</summary>
	public UIAtlas replacement
	{
		get { return replacementAtlas; }
		set { replacementAtlas = value == this ? null : value; }
	}
}

/// <summary>A bitmap font; an asset loadable with Resources.Load(path, typeof(UIFont)).</summary>
public class UIFont : UnityEngine.Object
{
	UIFont replacementFont;

	/// <summary>The font this one redirects to: labels using this font draw with that one. Never itself.</summary>
	public UIFont replacement
	{
		get { return replacementFont; }
		set { replacementFont = value == this ? null : value; }
	}
}

/// <summary>What every widget has: a colour (tinted by TweenColor and UIButtonColor).</summary>
public class UIWidget : MonoBehaviour
{
	/// <summary>The widget's tint.</summary>
	public Color color = Color.white;
}

/// <summary>A text label.</summary>
public class UILabel : UIWidget
{
	/// <summary>The text shown.</summary>
	public string text = "";
	/// <summary>The font it draws with.</summary>
	public UIFont font;
	/// <summary>The width in pixels past which lines wrap (0: no wrapping).</summary>
	public int lineWidth;
}

/// <summary>A sprite out of an atlas.</summary>
public class UISprite : UIWidget
{
	/// <summary>The atlas holding the sprite.</summary>
	public UIAtlas atlas;
	/// <summary>The name of the sprite in the atlas.</summary>
	public string spriteName = "";
}

/// <summary>A widget drawing a whole texture through a material.</summary>
public class UITexture : UIWidget
{
	/// <summary>The material it draws with (shared: changing it changes every user).</summary>
	public Material material = new Material();
}

/// <summary>Lets the player drag an object; the scripts only switch it on and off.</summary>
public class UIDragObject : MonoBehaviour
{
}

/// <summary>Tints the widget of its target object; base of the project's UIButton.</summary>
public class UIButtonColor : MonoBehaviour
{
	/// <summary>The object whose widget is tinted; the button's own object when unset at Start.</summary>
	public GameObject tweenTarget;

	Color startColor = Color.white;
	bool initialised;

	/// <summary>The target widget's colour when the button started: its normal, enabled colour.</summary>
	public Color defaultColor
	{
		get { Init(); return startColor; }
	}

	/// <summary>Picks the target and takes its colour.</summary>
	protected virtual void Start()
	{
		Init();
	}

	void Init()
	{
		if (initialised) return;
		initialised = true;
		if (tweenTarget == null) tweenTarget = gameObject;
		UIWidget widget = tweenTarget.GetComponent<UIWidget>();
		if (widget != null) startColor = widget.color;
	}
}

/// <summary>Tweens the colour of the widget on its object (in real time, so it runs while paused).</summary>
public class TweenColor : MonoBehaviour
{
	Color from, to, ownColor = Color.white;
	float duration, elapsed, lastReal;

	/// <summary>The current colour: the widget's on this object, else the tween's own.</summary>
	public Color color
	{
		get
		{
			UIWidget widget = GetComponent<UIWidget>();
			return widget != null ? widget.color : ownColor;
		}
		set
		{
			ownColor = value;
			UIWidget widget = GetComponent<UIWidget>();
			if (widget != null) widget.color = value;
		}
	}

	/// <summary>Starts (or restarts) tweening the object's colour to color over duration seconds; returns the tween.</summary>
	public static TweenColor Begin(GameObject go, float duration, Color color)
	{
		TweenColor tween = go.GetComponent<TweenColor>();
		if (tween == null) tween = go.AddComponent<TweenColor>();
		tween.from = tween.color;
		tween.to = color;
		tween.duration = duration;
		tween.elapsed = 0f;
		tween.lastReal = Time.realtimeSinceStartup;
		tween.enabled = true;
		return tween;
	}

	void OnEnable()
	{
		lastReal = Time.realtimeSinceStartup;
	}

	void Update()
	{
		float now = Time.realtimeSinceStartup;
		elapsed += now - lastReal;
		lastReal = now;
		float p = duration > 0f ? Mathf.Clamp01(elapsed / duration) : 1f;
		color = Color.Lerp(from, to, p);
		if (p >= 1f) enabled = false;
	}
}
