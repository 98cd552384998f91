// Replacement for the tween add-on (iTween): value, move, rotate, shake and camera-fade tweens, written from the scripts' calls.
using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// One running tween, a component on the object it drives. It interpolates in its Update, sends
/// onupdate each frame and oncomplete at the end by message, then removes itself.
/// </summary>
public class iTween : MonoBehaviour
{
	/// <summary>The easing curves the scripts name.</summary>
	public enum EaseType
	{
		linear,
		easeInCubic,
		easeInOutBack
	}

	enum Kind { Value, Move, Rotate, Shake, Fade }

	static GameObject cameraFade;

	Kind kind;
	Hashtable args;
	EaseType ease;
	bool realTime;
	bool begun;
	bool finished;
	float duration;
	float elapsed;
	float lastReal;
	float fromF, toF;
	Vector3 fromV, toV;
	bool vectorValue;
	Vector3 shakeOffset;

	/// <summary>A Hashtable of the name/value pairs given one after the other.</summary>
	public static Hashtable Hash(params object[] args)
	{
		var table = new Hashtable(StringComparer.OrdinalIgnoreCase);
		if (args.Length % 2 != 0)
		{
			Debug.LogError("iTween.Hash: an odd number of arguments");
		}
		for (int i = 0; i + 1 < args.Length; i += 2)
		{
			table[args[i]] = args[i + 1];
		}
		return table;
	}

	/// <summary>Tweens a float or Vector3 from "from" to "to", sending each value to "onupdate".</summary>
	public static void ValueTo(GameObject target, Hashtable args)
	{
		Launch(target, Kind.Value, args);
	}

	/// <summary>Moves the object to "position" (a Vector3 or a Transform) in "time" or at "speed".</summary>
	public static void MoveTo(GameObject target, Hashtable args)
	{
		Launch(target, Kind.Move, args);
	}

	/// <summary>Rotates the object to the Euler angles "rotation", each axis the short way round.</summary>
	public static void RotateTo(GameObject target, Hashtable args)
	{
		Launch(target, Kind.Rotate, args);
	}

	/// <summary>Adds the Euler angles amount to the object's rotation over time seconds.</summary>
	public static void RotateAdd(GameObject target, Vector3 amount, float time)
	{
		Launch(target, Kind.Rotate, Hash("amount", amount, "time", time));
	}

	/// <summary>Shakes the object by up to amount on each axis, fading out over time seconds.</summary>
	public static void ShakePosition(GameObject target, Vector3 amount, float time)
	{
		Launch(target, Kind.Shake, Hash("amount", amount, "time", time));
	}

	/// <summary>Pauses the tweens on the object.</summary>
	public static void Pause(GameObject target)
	{
		foreach (iTween t in target.GetComponents<iTween>()) t.enabled = false;
	}

	/// <summary>Resumes the paused tweens on the object.</summary>
	public static void Resume(GameObject target)
	{
		foreach (iTween t in target.GetComponents<iTween>()) t.enabled = true;
	}

	/// <summary>Resumes every paused tween.</summary>
	public static void Resume()
	{
		foreach (iTween t in FindObjectsOfType<iTween>()) t.enabled = true;
	}

	/// <summary>Stops and removes the tweens on the object, without oncomplete.</summary>
	public static void Stop(GameObject target)
	{
		foreach (iTween t in target.GetComponents<iTween>()) t.Kill();
	}

	/// <summary>
	/// Adds the full-screen fade object (a GUITexture of the texture, transparent, at that depth)
	/// unless one is there already; returns it.
	/// </summary>
	public static GameObject CameraFadeAdd(Texture2D texture, int depth)
	{
		if (cameraFade)
		{
			return cameraFade;
		}
		cameraFade = new GameObject("iTween Camera Fade");
		cameraFade.transform.position = new Vector3(0.5f, 0.5f, depth);
		GUITexture fade = cameraFade.AddComponent<GUITexture>();
		fade.texture = texture;
		fade.color = new Color(0.5f, 0.5f, 0.5f, 0f);
		fade.pixelInset = new Rect(0, 0, Screen.width, Screen.height);
		return cameraFade;
	}

	/// <summary>Adds the fade object, or gives the one already there this texture and depth; returns it.</summary>
	public static GameObject CameraFadeOrSwapCurrent(Texture2D texture, int depth)
	{
		if (!cameraFade)
		{
			return CameraFadeAdd(texture, depth);
		}
		cameraFade.GetComponent<GUITexture>().texture = texture;
		Vector3 p = cameraFade.transform.position;
		cameraFade.transform.position = new Vector3(p.x, p.y, depth);
		return cameraFade;
	}

	/// <summary>Tweens the fade's alpha to amount over time seconds.</summary>
	public static void CameraFadeTo(float amount, float time)
	{
		CameraFadeTo(Hash("amount", amount, "time", time));
	}

	/// <summary>Tweens the fade's alpha to "amount".</summary>
	public static void CameraFadeTo(Hashtable args)
	{
		if (!cameraFade)
		{
			Debug.LogError("iTween: add a camera fade with CameraFadeAdd first");
			return;
		}
		Launch(cameraFade, Kind.Fade, args);
	}

	/// <summary>Sets the fade's alpha to "amount" and tweens it back to the alpha it had.</summary>
	public static void CameraFadeFrom(Hashtable args)
	{
		if (!cameraFade)
		{
			Debug.LogError("iTween: add a camera fade with CameraFadeAdd first");
			return;
		}
		args = Clean(args);
		Stop(cameraFade);
		GUITexture fade = cameraFade.GetComponent<GUITexture>();
		Color c = fade.color;
		float back = c.a;
		c.a = Number(args, "amount", 0f);
		fade.color = c;
		args["amount"] = back;
		Launch(cameraFade, Kind.Fade, args);
	}

	/// <summary>Lower-case keys; int and double values as float.</summary>
	static Hashtable Clean(Hashtable args)
	{
		var clean = new Hashtable(StringComparer.OrdinalIgnoreCase);
		foreach (DictionaryEntry e in args)
		{
			object v = e.Value;
			if (v is int || v is double || v is long || v is short || v is decimal)
			{
				v = Convert.ToSingle(v);
			}
			clean[e.Key] = v;
		}
		return clean;
	}

	static float Number(Hashtable args, string key, float fallback)
	{
		return args[key] is float ? (float)args[key] : fallback;
	}

	static Vector3 Vector(object v)
	{
		Transform t = v as Transform;
		if (t != null)
		{
			return t.position;
		}
		return v is Vector3 ? (Vector3)v : Vector3.zero;
	}

	static void Launch(GameObject target, Kind kind, Hashtable args)
	{
		if (target == null)
		{
			return;
		}
		args = Clean(args);
		if (args["position"] is Transform)
		{
			args["position"] = Vector(args["position"]);
		}
		if (kind != Kind.Value)
		{
			// A tween of the same kind on the object gives way to the new one, or, when its
			// arguments are the same, keeps running and the new one is dropped.
			foreach (iTween old in target.GetComponents<iTween>())
			{
				if (old.finished || old.kind != kind) continue;
				if (SameArgs(old.args, args)) return;
				old.Kill();
			}
		}
		iTween t = target.AddComponent<iTween>();
		t.kind = kind;
		t.args = args;
		t.realTime = args["ignoretimescale"] is bool && (bool)args["ignoretimescale"];
		t.duration = Number(args, "time", 1f);
		t.lastReal = Time.realtimeSinceStartup;
		if (args["easetype"] is EaseType)
		{
			t.ease = (EaseType)args["easetype"];
		}
	}

	static bool SameArgs(Hashtable a, Hashtable b)
	{
		if (a.Count != b.Count) return false;
		foreach (DictionaryEntry e in a)
		{
			if (!b.ContainsKey(e.Key) || !Equals(e.Value, b[e.Key])) return false;
		}
		return true;
	}

	void Kill()
	{
		if (kind == Kind.Shake && begun)
		{
			transform.position -= shakeOffset;
			shakeOffset = Vector3.zero;
		}
		finished = true;
		Destroy(this);
	}

	void OnEnable()
	{
		lastReal = Time.realtimeSinceStartup;
	}

	void Update()
	{
		if (finished) return;
		float now = Time.realtimeSinceStartup;
		float dt = realTime ? now - lastReal : Time.deltaTime;
		lastReal = now;
		if (!begun)
		{
			Begin();
		}
		elapsed += dt;
		// The small margin keeps float sums of frame times from adding one frame more.
		float p = duration > 0f && elapsed + 0.0001f < duration ? Mathf.Clamp01(elapsed / duration) : 1f;
		object value = Apply(p);
		if (args["onupdate"] is string)
		{
			gameObject.SendMessage((string)args["onupdate"], value, SendMessageOptions.DontRequireReceiver);
		}
		if (p >= 1f)
		{
			finished = true;
			Destroy(this);
			if (args["oncomplete"] is string)
			{
				gameObject.SendMessage((string)args["oncomplete"], SendMessageOptions.DontRequireReceiver);
			}
		}
	}

	/// <summary>Takes the start values when the tween starts running.</summary>
	void Begin()
	{
		begun = true;
		switch (kind)
		{
			case Kind.Value:
				vectorValue = args["from"] is Vector3;
				if (vectorValue)
				{
					fromV = Vector(args["from"]);
					toV = Vector(args["to"]);
				}
				else
				{
					fromF = Number(args, "from", 0f);
					toF = Number(args, "to", 0f);
				}
				break;
			case Kind.Move:
				fromV = transform.position;
				toV = Vector(args["position"]);
				if (args["speed"] is float && !args.ContainsKey("time"))
				{
					float speed = (float)args["speed"];
					duration = speed > 0f ? Vector3.Distance(fromV, toV) / speed : 0f;
				}
				break;
			case Kind.Rotate:
				fromV = transform.eulerAngles;
				if (args.ContainsKey("amount"))
				{
					toV = fromV + Vector(args["amount"]);
				}
				else
				{
					Vector3 to = Vector(args["rotation"]);
					toV = fromV + new Vector3(ShortAngle(fromV.x, to.x), ShortAngle(fromV.y, to.y), ShortAngle(fromV.z, to.z));
				}
				break;
			case Kind.Fade:
				fromF = GetComponent<GUITexture>().color.a;
				toF = Number(args, "amount", 0f);
				break;
		}
	}

	static float ShortAngle(float from, float to)
	{
		return Mathf.Repeat(to - from + 180f, 360f) - 180f;
	}

	/// <summary>Sets the state at progress p (0 to 1) and returns the value for onupdate.</summary>
	object Apply(float p)
	{
		float e = Ease(ease, p);
		switch (kind)
		{
			case Kind.Value:
				if (vectorValue) return fromV + (toV - fromV) * e;
				return fromF + (toF - fromF) * e;
			case Kind.Move:
				transform.position = fromV + (toV - fromV) * e;
				return transform.position;
			case Kind.Rotate:
				transform.eulerAngles = fromV + (toV - fromV) * e;
				return transform.eulerAngles;
			case Kind.Shake:
				Vector3 amount = Vector(args["amount"]) * (1f - p);
				Vector3 offset = new Vector3(UnityEngine.Random.Range(-amount.x, amount.x), UnityEngine.Random.Range(-amount.y, amount.y), UnityEngine.Random.Range(-amount.z, amount.z));
				transform.position += offset - shakeOffset;
				shakeOffset = offset;
				return transform.position;
			default:
				GUITexture fade = GetComponent<GUITexture>();
				Color c = fade.color;
				c.a = fromF + (toF - fromF) * e;
				fade.color = c;
				return c.a;
		}
	}

	static float Ease(EaseType type, float t)
	{
		switch (type)
		{
			case EaseType.easeInCubic:
				return t * t * t;
			case EaseType.easeInOutBack:
				const float s = 1.70158f * 1.525f;
				t *= 2f;
				if (t < 1f) return 0.5f * (t * t * ((s + 1f) * t - s));
				t -= 2f;
				return 0.5f * (t * t * ((s + 1f) * t + s) + 2f);
			default:
				return t;
		}
	}
}
