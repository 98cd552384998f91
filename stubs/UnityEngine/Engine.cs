// Engine stand-in: the host's handle and the frame loop (lifecycle, messages, coroutines,
// destruction, levels, cloning). Tests, the example and every run drive the game through it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine
{
	/// <summary>One call the game made to the GUI in the last OnGUI pass.</summary>
	public class GuiCall
	{
		public string Kind;
		public Rect Rect;
		public string Text;
		public override string ToString() { return Kind + " " + Rect + (Text == null ? "" : " \"" + Text + "\""); }
	}

	/// <summary>The host's handle: resets the engine, registers levels, runs frames and sets input.</summary>
	public static class Engine
	{
		class Level { public string Name; public Action Build; }

		static readonly List<GameObject> objects = new List<GameObject>();
		static readonly List<Level> levels = new List<Level>();
		static readonly List<Coroutine> coroutines = new List<Coroutine>();
		static readonly List<KeyValuePair<Object, float>> delayed = new List<KeyValuePair<Object, float>>();
		static readonly List<Object> toDestroy = new List<Object>();
		static readonly Dictionary<string, object> resources = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
		static readonly Dictionary<string, int> layers = new Dictionary<string, int>();
		static readonly Dictionary<(Type, string, int), MethodInfo> methodCache = new Dictionary<(Type, string, int), MethodInfo>();
		static readonly Dictionary<Renderer, bool> visible = new Dictionary<Renderer, bool>();
		static object pendingLevel;

		/// <summary>Seconds of game time one frame lasts (before timeScale).</summary>
		public static float FrameTime = 0.02f;
		/// <summary>Every line logged through Debug, and the engine's own notes.</summary>
		public static readonly List<string> Log = new List<string>();
		/// <summary>Exceptions thrown by scripts; the engine logs them and goes on, as the real one does.</summary>
		public static readonly List<Exception> Exceptions = new List<Exception>();
		/// <summary>The GUI calls of the last frame's OnGUI pass.</summary>
		public static List<GuiCall> GuiCalls = new List<GuiCall>();
		/// <summary>Called with each log line as it is written (the example prints them).</summary>
		public static Action<string> OnLog;

		internal static Vector2? click;
		internal static Vector2? focusPoint;
		internal static string typed;

		/// <summary>Clears the scene, levels, time, input, resources and preferences (a fresh store, or the given file).</summary>
		public static void Reset(string prefsFile = null)
		{
			foreach (var go in objects.ToList()) go.destroyed = true;
			objects.Clear(); levels.Clear(); coroutines.Clear(); delayed.Clear(); toDestroy.Clear();
			resources.Clear(); layers.Clear(); visible.Clear(); Log.Clear(); Exceptions.Clear(); GuiCalls = new List<GuiCall>();
			pendingLevel = null; click = null; focusPoint = null; typed = null; OnLog = null;
			Time.Reset(); Input.Reset(); Application.Reset(); GUI.Reset(); AudioListener.volume = 1f;
			Screen.width = 480; Screen.height = 320; iPhoneSettings.generation = iPhoneGeneration.iPhone4;
			PlayerPrefs.Open(prefsFile);
			Caching.Clear();
		}

		/// <summary>Adds a level to the build settings; its index is the order of registration.</summary>
		public static void RegisterLevel(string name, Action build) { levels.Add(new Level { Name = name, Build = build }); }

		/// <summary>Loads a level at once (the first one when none is named).</summary>
		public static void LoadLevel(string name = null) { DoLoad(name ?? (object)0); }
		internal static void RequestLoad(object level) { pendingLevel = level; }

		/// <summary>An object kept out of the scene until instantiated.</summary>
		public static GameObject Prefab(string name) { return new GameObject(name, true); }
		/// <summary>Puts an asset where Resources.Load finds it.</summary>
		public static void AddResource(string path, object asset) { resources[path] = asset; }
		internal static object Resource(string path) { object o; return resources.TryGetValue(path, out o) ? o : null; }

		public static void SetScreen(int width, int height) { Screen.width = width; Screen.height = height; }
		/// <summary>A click on the GUI (GUI coordinates, top left origin) in the next frame.</summary>
		public static void Click(float x, float y) { click = new Vector2(x, y); focusPoint = click; }
		/// <summary>Text typed into the focused text field in the next frame ('\b' erases a character).</summary>
		public static void Type(string text) { typed = text; }
		/// <summary>The touches of the next frame (cleared after it).</summary>
		public static void SetTouches(params Touch[] touches) { Input.nextTouches = touches.ToList(); }
		public static void SetMouse(Vector3 position, bool held) { Input.mousePosition = position; Input.nextMouse = held; }
		public static void SetKey(KeyCode key, bool held) { if (held) Input.nextKeys.Add(key); else Input.nextKeys.Remove(key); }
		public static void SetAcceleration(Vector3 a) { Input.acceleration = a; }
		public static void SetAxis(string axis, float value) { Input.axes[axis] = value; }

		/// <summary>Runs N frames.</summary>
		public static void Frames(int n) { for (int i = 0; i < n; i++) Frame(); }
		/// <summary>Runs frames for that many seconds of unscaled time.</summary>
		public static void RunSeconds(float seconds) { Frames(Mathf.CeilToInt(seconds / FrameTime - 0.001f)); }

		/// <summary>One frame: Start, Update, FixedUpdate, LateUpdate, coroutines, OnGUI, end of frame.</summary>
		public static void Frame()
		{
			Time.Advance(FrameTime);
			Input.BeginFrame();
			foreach (var d in delayed.Where(d => d.Value <= Time.time).ToList()) { delayed.Remove(d); DestroyAtEndOfFrame(d.Key); }
			var live = Behaviours().ToList();
			foreach (var b in live) if (!b.started && Runs(b)) { b.started = true; Call(b, "Start"); }
			foreach (var b in live) if (Runs(b)) Call(b, "Update");
			// Rigidbodies step and FixedUpdate runs exactly once per frame, after Update and with
			// the frame's deltaTime. Unity instead runs FixedUpdate before Update, zero or more
			// times per frame, on its own fixed timestep.
			foreach (var body in objects.Where(g => g.activeInHierarchy).SelectMany(g => g.GetComponents<Rigidbody>()).ToList()) body.Step(Time.deltaTime);
			foreach (var b in live) if (Runs(b)) Call(b, "FixedUpdate");
			foreach (var b in live) if (Runs(b)) Call(b, "LateUpdate");
			// Coroutines waiting on null, WaitForSeconds, WWW or another coroutine resume here,
			// after every LateUpdate. Unity resumes such coroutines after Update and before
			// LateUpdate.
			StepCoroutines(false);
			GUI.BeginPass();
			foreach (var b in Behaviours().ToList()) if (Runs(b)) Call(b, "OnGUI");
			GuiCalls = GUI.EndPass();
			StepCoroutines(true);
			EndOfFrame();
			UpdateVisibility();
			click = null; typed = null;
		}

		static bool Runs(MonoBehaviour b) { return !b.destroyed && b.enabled && b.gameObject.activeInHierarchy; }
		static IEnumerable<MonoBehaviour> Behaviours()
		{
			return objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components).OfType<MonoBehaviour>();
		}
		internal static IEnumerable<GameObject> SceneObjects() { return objects; }

		internal static void Register(GameObject go) { if (!go.isPrefab) objects.Add(go); }

		// ---- lifecycle ----
		internal static void ComponentAdded(Component c)
		{
			var b = c as MonoBehaviour;
			if (b == null || c.gameObject.isPrefab || !c.gameObject.activeInHierarchy) return;
			Wake(b);
		}
		static void Wake(MonoBehaviour b)
		{
			if (!b.awoken) { b.awoken = true; Call(b, "Awake"); }
			if (b.enabled && !b.onEnableCalled && !b.destroyed && b.gameObject.activeInHierarchy) { b.onEnableCalled = true; Call(b, "OnEnable"); }
		}
		static void Sleep(MonoBehaviour b)
		{
			if (b.onEnableCalled) { b.onEnableCalled = false; Call(b, "OnDisable"); }
		}
		internal static void ActivationChanged(List<GameObject> before, IEnumerable<GameObject> all)
		{
			foreach (var g in all.ToList())
			{
				if (g.isPrefab) continue;
				bool was = before.Contains(g), now = g.activeInHierarchy;
				foreach (var b in g.components.OfType<MonoBehaviour>().ToList())
				{
					if (!was && now) Wake(b);
					else if (was && !now) { Sleep(b); StopCoroutines(b, null); }
				}
			}
		}
		internal static void EnabledChanged(Behaviour c)
		{
			var b = c as MonoBehaviour;
			if (b == null || b.gameObject == null || b.gameObject.isPrefab || !b.gameObject.activeInHierarchy) return;
			if (b.enabled) Wake(b); else Sleep(b);
		}

		// ---- messages ----
		internal static bool NameMatches(Type t, string name)
		{
			for (; t != null; t = t.BaseType) if (t.Name == name) return true;
			return false;
		}

		/// <summary>The method a message of that name reaches: the most-derived class that declares one.</summary>
		internal static MethodInfo FindMethod(Type type, string name, int args)
		{
			var key = (type, name, args);
			MethodInfo found;
			if (methodCache.TryGetValue(key, out found)) return found;
			var flags = BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
			for (Type t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(Component); t = t.BaseType)
			{
				var ms = t.GetMethods(flags).Where(m => m.Name == name && !m.IsGenericMethod && m.GetParameters().Length <= 1).ToList();
				if (ms.Count == 0) continue;
				found = ms.FirstOrDefault(m => m.GetParameters().Length == args) ?? ms[0];
				break;
			}
			methodCache[key] = found;
			return found;
		}

		internal static object InvokeMethod(object target, MethodInfo m, object arg)
		{
			var ps = m.GetParameters();
			object[] args = ps.Length == 0 ? null : new[] { Convert(arg, ps[0].ParameterType) };
			try { return m.Invoke(m.IsStatic ? null : target, args); }
			catch (TargetInvocationException e) { Report(e.InnerException); return null; }
		}
		static object Convert(object arg, Type p)
		{
			if (arg == null) return p.IsValueType ? Activator.CreateInstance(p) : null;
			if (p.IsInstanceOfType(arg)) return arg;
			try { return p.IsEnum ? Enum.ToObject(p, arg) : System.Convert.ChangeType(arg, p); }
			catch (Exception) { return arg; }
		}
		static void Report(Exception e)
		{
			Exceptions.Add(e);
			Debug.LogError(e.GetType().Name + ": " + e.Message + "\n" + e.StackTrace);
		}

		/// <summary>Calls a script's method by name; a method returning IEnumerator starts as a coroutine.</summary>
		internal static bool Call(MonoBehaviour b, string name, object arg = null)
		{
			MethodInfo m = FindMethod(b.GetType(), name, arg == null ? 0 : 1);
			if (m == null) return false;
			Run(b, m, arg, name);
			return true;
		}
		/// <summary>Invokes the method; one returning IEnumerator starts as a coroutine.</summary>
		internal static Coroutine Run(MonoBehaviour b, MethodInfo m, object arg, string name)
		{
			var r = InvokeMethod(b, m, arg) as IEnumerator;
			return r != null && !b.destroyed ? StartCoroutine(b, r, name) : null;
		}
		internal static bool Send(GameObject go, string name, object arg)
		{
			if (go == null || !go.activeInHierarchy) return false;
			bool any = false;
			foreach (var b in go.components.OfType<MonoBehaviour>().ToList())
				any |= Call(b, name, arg);
			return any;
		}

		// ---- coroutines and timers ----
		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string name)
		{
			var c = new Coroutine { owner = owner, methodName = name };
			c.stack.Push(routine);
			coroutines.Add(c);
			Advance(c);
			return c;
		}
		static void Advance(Coroutine c)
		{
			while (true)
			{
				if (c.stack.Count == 0) { c.done = true; return; }
				var top = c.stack.Peek();
				bool moved;
				try { moved = top.MoveNext(); }
				catch (Exception e) { Report(e); c.done = true; return; }
				if (!moved) { c.stack.Pop(); continue; }
				object y = top.Current;
				if (y is IEnumerator) { c.stack.Push((IEnumerator)y); continue; }
				c.waitingFor = y;
				var w = y as WaitForSeconds;
				if (w != null) c.waitUntil = Time.time + w.seconds;
				c.lastFrame = Time.frameCount;
				return;
			}
		}
		static void StepCoroutines(bool endOfFrame)
		{
			foreach (var c in coroutines.ToList())
			{
				if (!c.done && (c.owner.destroyed || !c.owner.gameObject.activeInHierarchy)) c.done = true;
				if (c.done) { coroutines.Remove(c); continue; }
				if ((c.waitingFor is WaitForEndOfFrame) != endOfFrame) continue;
				if (c.lastFrame == Time.frameCount && !endOfFrame) continue;
				if (c.waitingFor is WaitForSeconds && Time.time < c.waitUntil) continue;
				var www = c.waitingFor as WWW;
				if (www != null && !www.isDone) continue;
				var inner = c.waitingFor as Coroutine;
				if (inner != null && !inner.done) continue;
				Advance(c);
				if (c.done) coroutines.Remove(c);
			}
		}
		internal static void StopCoroutines(MonoBehaviour owner, string name)
		{
			foreach (var c in coroutines.Where(c => c.owner == owner && (name == null || c.methodName == name))) c.done = true;
		}

		// ---- destruction ----
		internal static void DestroyLater(Object o, float at) { delayed.Add(new KeyValuePair<Object, float>(o, at)); }
		internal static void DestroyAtEndOfFrame(Object o) { if (!toDestroy.Contains(o)) toDestroy.Add(o); }
		internal static void DestroyNow(Object o)
		{
			var go = o as GameObject;
			var c = o as Component;
			if (go != null)
			{
				foreach (var g in go.AllInHierarchy().Reverse().ToList())
				{
					foreach (var b in g.components.OfType<MonoBehaviour>().ToList()) Finish(b);
					foreach (var comp in g.components) comp.destroyed = true;
					g.destroyed = true;
					objects.Remove(g);
				}
				if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
			}
			else if (c != null && !(c is Transform))
			{
				var b = c as MonoBehaviour;
				if (b != null) Finish(b);
				c.destroyed = true;
				c.gameObject.components.Remove(c);
			}
			else o.destroyed = true;
		}
		static void Finish(MonoBehaviour b)
		{
			if (b.destroyed) return;
			Sleep(b);
			if (b.awoken) Call(b, "OnDestroy");
			StopCoroutines(b, null);
		}
		static void EndOfFrame()
		{
			while (toDestroy.Count > 0)
			{
				var o = toDestroy[0];
				toDestroy.RemoveAt(0);
				if (!o.destroyed) DestroyNow(o);
			}
			if (pendingLevel != null) { var l = pendingLevel; pendingLevel = null; DoLoad(l); }
		}
		static void DoLoad(object level)
		{
			Level found = level is string ? levels.FirstOrDefault(l => l.Name == (string)level)
				: (int)level >= 0 && (int)level < levels.Count ? levels[(int)level] : null;
			foreach (var go in objects.Where(g => g.transform.parent == null && !g.keepOnLoad).ToList()) DestroyNow(go);
			toDestroy.Clear();
			Application.loadedLevel = found == null ? -1 : levels.IndexOf(found);
			Application.loadedLevelName = found == null ? (level as string ?? "") : found.Name;
			Time.LevelLoaded();
			Log.Add("Level loaded: " + Application.loadedLevelName);
			// A name or index that was never registered still destroys the root objects and leaves
			// an empty scene, with loadedLevel -1. Unity logs an error for a level missing from
			// the build settings and keeps the current scene loaded.
			if (found == null) { Debug.Log("Level '" + level + "' has no content: empty scene"); return; }
			found.Build();
		}

		// ---- cloning ----
		internal static Object Clone(Object original, Vector3? position, Quaternion? rotation)
		{
			if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
			GameObject src = original as GameObject ?? (original as Component)?.gameObject;
			if (src == null)
			{
				var copy = original.ShallowCopy();
				copy.name = original.name + "(Clone)";
				return copy;
			}
			var map = new Dictionary<Object, Object>();
			GameObject root = CloneTree(src, null, map);
			root.name = src.name + "(Clone)";
			root.transform.localPosition = position ?? src.transform.position;
			root.transform.localRotation = rotation ?? src.transform.rotation;
			root.transform.localScale = src.transform.lossyScale;
			foreach (var pair in map.Where(p => p.Value is Component && !(p.Value is Transform)))
				Remap(pair.Value, map);
			foreach (var g in root.AllInHierarchy().ToList())
				if (g.activeInHierarchy) foreach (var b in g.components.OfType<MonoBehaviour>().ToList()) Wake(b);
			return map[original];
		}
		static GameObject CloneTree(GameObject src, Transform parent, Dictionary<Object, Object> map)
		{
			var go = new GameObject(src.name, false) { tag = src.tag, layer = src.layer, selfActive = src.selfActive };
			map[src] = go;
			map[src.transform] = go.transform;
			if (parent != null)
			{
				go.transform.parent = parent;
				go.transform.localPosition = src.transform.localPosition;
				go.transform.localRotation = src.transform.localRotation;
				go.transform.localScale = src.transform.localScale;
			}
			foreach (var c in src.components.Where(c => !(c is Transform) && !c.destroyed))
			{
				var copy = (Component)c.ShallowCopy();
				var b = copy as MonoBehaviour;
				if (b != null) { b.started = false; b.awoken = false; b.onEnableCalled = false; }
				go.Attach(copy);
				map[c] = copy;
			}
			foreach (Transform child in src.transform) CloneTree(child.gameObject, go.transform, map);
			return go;
		}
		static void Remap(Object target, Dictionary<Object, Object> map)
		{
			for (Type t = target.GetType(); t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
				foreach (var f in t.GetFields(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
				{
					object v = f.GetValue(target);
					if (v is Object)
					{
						Object m;
						if (map.TryGetValue((Object)v, out m)) f.SetValue(target, m);
					}
					else if (v is Array && !f.IsInitOnly)
					{
						var arr = (Array)((Array)v).Clone();
						for (int i = 0; i < arr.Length; i++)
						{
							var e = arr.GetValue(i) as Object; Object m;
							if (e != null && map.TryGetValue(e, out m)) arr.SetValue(m, i);
						}
						f.SetValue(target, arr);
					}
					else if (v is IList && v.GetType().IsGenericType && !f.IsInitOnly)
					{
						var list = (IList)Activator.CreateInstance(v.GetType());
						foreach (var e in (IList)v) { Object m; list.Add(e is Object && map.TryGetValue((Object)e, out m) ? m : e); }
						f.SetValue(target, list);
					}
				}
		}

		// ---- layers and visibility ----
		static readonly string[] builtinLayers = { "Default", "TransparentFX", "Ignore Raycast", "", "Water" };
		internal static int Layer(string name)
		{
			int i = Array.IndexOf(builtinLayers, name);
			if (i >= 0 && name != "") return i;
			if (!layers.ContainsKey(name)) layers[name] = 8 + layers.Count;
			return layers[name];
		}
		static void UpdateVisibility()
		{
			Camera cam = Camera.main;
			foreach (var r in objects.Where(g => g.activeInHierarchy).SelectMany(g => g.GetComponents<Renderer>()).ToList())
			{
				// Visibility is judged against Camera.main alone, so a renderer seen only by
				// another camera counts as invisible. Unity sends OnBecameVisible when any camera
				// sees the renderer.
				bool now = r.VisibleTo(cam), was;
				visible.TryGetValue(r, out was);
				if (now == was) continue;
				visible[r] = now;
				Send(r.gameObject, now ? "OnBecameVisible" : "OnBecameInvisible", null);
			}
		}
	}
}
