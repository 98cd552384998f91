// Replacement for the sprite animation add-on (PackedSprite): numbered animations that play for their frames at their frame rate, written from the scripts' calls.
using UnityEngine;

/// <summary>
/// A sprite with numbered animations. An animation plays for its frame count at its frame rate
/// (game time), then stops; the host sets the counts and rates, else the defaults apply.
/// </summary>
public class PackedSprite : MonoBehaviour
{
	/// <summary>Frames of each animation, by index; animations past its end have defaultFrameCount.</summary>
	public int[] frameCounts = new int[0];
	/// <summary>Frames per second of each animation, by index; animations past its end have defaultFrameRate.</summary>
	public float[] frameRates = new float[0];
	/// <summary>Frames of an animation frameCounts does not give.</summary>
	public int defaultFrameCount = 10;
	/// <summary>Frames per second of an animation frameRates does not give.</summary>
	public float defaultFrameRate = 20f;

	/// <summary>Whether the sprite's size follows its frames; a script clears it to set width and height.</summary>
	public bool autoResize = true;
	/// <summary>Width of the sprite in world units.</summary>
	public float width = 1f;
	/// <summary>Height of the sprite in world units.</summary>
	public float height = 1f;

	bool animating;
	bool paused;
	float elapsed;

	/// <summary>The index of the last animation played (-1 before any).</summary>
	public int CurAnimIndex { get; private set; } = -1;

	/// <summary>True from PlayAnim until the animation has shown all its frames or is stopped (also while paused).</summary>
	public bool Animating
	{
		get { return animating; }
	}

	/// <summary>Plays the animation of that index from its first frame.</summary>
	public void PlayAnim(int index)
	{
		CurAnimIndex = index;
		elapsed = 0f;
		paused = false;
		animating = true;
	}

	/// <summary>Stops the animation.</summary>
	public void StopAnim()
	{
		animating = false;
		paused = false;
	}

	/// <summary>Holds the animation on its current frame.</summary>
	public void PauseAnim()
	{
		paused = true;
	}

	/// <summary>Goes on with a paused animation.</summary>
	public void UnpauseAnim()
	{
		paused = false;
	}

	float Length(int index)
	{
		int frames = index >= 0 && index < frameCounts.Length ? frameCounts[index] : defaultFrameCount;
		float rate = index >= 0 && index < frameRates.Length ? frameRates[index] : defaultFrameRate;
		return rate > 0f ? frames / rate : 0f;
	}

	void Update()
	{
		if (!animating || paused) return;
		elapsed += Time.deltaTime;
		if (elapsed >= Length(CurAnimIndex)) animating = false;
	}
}
