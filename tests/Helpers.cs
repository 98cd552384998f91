using System;
using System.Linq;
using UnityEngine;

/// <summary>Each test starts with a fresh engine: no scene, no levels, a fresh PlayerPrefs store.</summary>
public abstract class GameTest : IDisposable
{
	protected GameTest() { Engine.Reset(); }
	public void Dispose() { Engine.Reset(); }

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
	/// <summary>The main camera, orthographic, at the origin.</summary>
	protected static Camera MainCamera(float x = 0, float y = 0)
	{
		var cam = Add<Camera>("Main Camera", x, y);
		cam.gameObject.tag = "MainCamera";
		cam.transform.position = new Vector3(x, y, -10);
		return cam;
	}
	protected static bool Shown(string text) { return Engine.GuiCalls.Any(c => c.Text == text); }
	protected static GuiCall Call(string text) { return Engine.GuiCalls.FirstOrDefault(c => c.Text == text); }
	/// <summary>Registers empty levels with these names, so loading one is seen.</summary>
	protected static void Levels(params string[] names) { foreach (var n in names) Engine.RegisterLevel(n, () => { }); }
}
