using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;

/// <summary>Each test starts with a fresh engine: no scene, no levels, a fresh PlayerPrefs store.</summary>
public abstract class GameTest : IDisposable
{
	/// <summary>The scripts' and add-ons' static fields as the program starts, so each test starts there too.</summary>
	static readonly List<KeyValuePair<FieldInfo, object>> statics = new[] { typeof(CharacterMaster).Assembly, typeof(iTween).Assembly }
		.SelectMany(a => a.GetTypes()).Where(t => !t.IsGenericTypeDefinition)
		.SelectMany(t => t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
		.Where(f => !f.IsLiteral)
		.Select(f => new KeyValuePair<FieldInfo, object>(f, f.GetValue(null))).ToList();

	protected GameTest() { Restart(); }
	public void Dispose() { Restart(); }
	static void Restart()
	{
		Engine.Reset();
		foreach (var s in statics)
		{
			if (s.Value is IDictionary) ((IDictionary)s.Value).Clear();
			else if (s.Value is IList && !(s.Value is Array)) ((IList)s.Value).Clear();
			if (!s.Key.IsInitOnly) s.Key.SetValue(null, s.Value);
		}
	}

	/// <summary>A scene object at a position.</summary>
	protected static GameObject Obj(string name, float x = 0, float y = 0, float z = 0)
	{
		var go = new GameObject(name);
		go.transform.position = new Vector3(x, y, z);
		return go;
	}
	/// <summary>A scene object holding one component, set up before its Awake runs.</summary>
	protected static T Add<T>(string name, float x = 0, float y = 0, Action<T> setUp = null) where T : Component
	{
		var go = Obj(name, x, y);
		go.SetActive(false);
		var c = go.AddComponent<T>();
		if (setUp != null) setUp(c);
		go.SetActive(true);
		return c;
	}
	/// <summary>The player as the levels find it: named and tagged Clippox, with a body and a box.</summary>
	protected static CharacterMaster Player(float x = 0, float y = 0)
	{
		return Add<CharacterMaster>("Clippox", x, y, c =>
		{
			c.gameObject.tag = "Clippox";
			c.gameObject.AddComponent<Rigidbody>();
			c.gameObject.AddComponent<BoxCollider>();
		});
	}
	/// <summary>A blank texture of that name and size.</summary>
	protected static Texture2D Tex(string name, int w, int h) { return new Texture2D(name) { width = w, height = h }; }
	/// <summary>The main camera, orthographic, at the origin.</summary>
	protected static Camera MainCamera(float x = 0, float y = 0)
	{
		var cam = Add<Camera>("Main Camera", x, y);
		cam.gameObject.tag = "MainCamera";
		cam.transform.position = new Vector3(x, y, -10);
		return cam;
	}
	protected static string State(BaseAI ai) { return ai.stateAction.Method.Name; }
	protected static string State(BaseAIRealTime ai) { return ai.stateAction.Method.Name; }
	protected static string State(Enemy e) { return e.stateAction.Method.Name; }
	/// <summary>One finger at (x, y) in that phase for the next frame, and the frame run.</summary>
	protected static void Touch(float x, float y, TouchPhase phase) { Engine.SetTouches(new Touch(0, new Vector2(x, y), phase)); Engine.Frame(); }
	protected static bool Shown(string text) { return Engine.GuiCalls.Any(c => c.Text == text); }
	protected static GuiCall Call(string text) { return Engine.GuiCalls.FirstOrDefault(c => c.Text == text); }
	/// <summary>Registers empty levels with these names, so loading one is seen.</summary>
	protected static void Levels(params string[] names) { foreach (var n in names) Engine.RegisterLevel(n, () => { }); }
}
