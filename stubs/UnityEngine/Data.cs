// Engine stand-in: saved preferences, loadable resources, downloads and asset bundles, and the
// device (model, movie player). A bundle file here is a plain list of asset names, one a line.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;

namespace UnityEngine
{
	/// <summary>Keys kept in memory and, when the host names a file, written to it on every change.</summary>
	public static class PlayerPrefs
	{
		static readonly Dictionary<string, string> values = new Dictionary<string, string>();
		static string file;

		internal static void Open(string path)
		{
			values.Clear();
			file = path;
			if (file == null || !File.Exists(file)) return;
			foreach (var line in File.ReadAllLines(file))
			{
				int tab = line.IndexOf('\t');
				if (tab > 0) values[Uri.UnescapeDataString(line.Substring(0, tab))] = Uri.UnescapeDataString(line.Substring(tab + 1));
			}
		}
		public static void Save()
		{
			if (file != null)
				File.WriteAllLines(file, values.Select(p => Uri.EscapeDataString(p.Key) + "\t" + Uri.EscapeDataString(p.Value)));
		}
		static void Set(string key, string value) { values[key] = value; Save(); }
		static string Get(string key) { string v; return values.TryGetValue(key, out v) ? v : null; }

		public static bool HasKey(string key) { return values.ContainsKey(key); }
		public static void DeleteKey(string key) { if (values.Remove(key)) Save(); }
		public static void DeleteAll() { values.Clear(); Save(); }
		public static void SetInt(string key, int value) { Set(key, value.ToString()); }
		public static void SetString(string key, string value) { Set(key, value ?? ""); }
		public static int GetInt(string key) { return GetInt(key, 0); }
		public static int GetInt(string key, int defaultValue) { int v; return int.TryParse(Get(key), out v) ? v : defaultValue; }
		public static float GetFloat(string key) { return GetFloat(key, 0f); }
		public static float GetFloat(string key, float defaultValue)
		{
			float v;
			return float.TryParse(Get(key), System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out v) ? v : defaultValue;
		}
		public static string GetString(string key) { return GetString(key, ""); }
		public static string GetString(string key, string defaultValue) { return Get(key) ?? defaultValue; }
	}

	/// <summary>Assets by path: what the host put there, else the project's blank placeholders, else null.</summary>
	public static class Resources
	{
		static HashSet<string> placeholders;
		public static Object Load(string path) { return Load(path, typeof(Object)); }
		public static Object Load(string path, Type type)
		{
			var o = Engine.Resource(path) as Object;
			if (o != null) return type.IsInstanceOfType(o) ? o : null;
			if (!Placeholders().Contains(path)) return null;
			string name = path.Substring(path.LastIndexOf('/') + 1);
			if (path.StartsWith("Audio/") && type.IsAssignableFrom(typeof(AudioClip))) return new AudioClip(name);
			if (type.IsAssignableFrom(typeof(Texture2D))) return new Texture2D(name);
			return null;
		}
		/// <summary>The project's placeholder list: Resources/placeholders.txt beside the program, one path a line.</summary>
		static HashSet<string> Placeholders()
		{
			if (placeholders == null)
			{
				string f = Path.Combine(AppContext.BaseDirectory, "Resources", "placeholders.txt");
				placeholders = new HashSet<string>(File.Exists(f) ? File.ReadAllLines(f).Select(l => l.Trim()).Where(l => l.Length > 0) : new string[0]);
			}
			return placeholders;
		}
	}

	public class AssetBundle : Object
	{
		readonly List<string> assets;
		bool unloaded;
		internal AssetBundle(IEnumerable<string> names) { assets = names.ToList(); }
		public Object mainAsset { get { return unloaded || assets.Count == 0 ? null : new Texture2D(assets[0]); } }
		public Object Load(string name) { return !unloaded && assets.Contains(name) ? new Texture2D(name) : null; }
		public void Unload(bool unloadAllLoadedObjects) { unloaded = true; }
	}

	public static class Caching
	{
		/// <summary>What was fetched, by url and version.</summary>
		static readonly Dictionary<string, string> cached = new Dictionary<string, string>();
		internal static void Clear() { cached.Clear(); }
		internal static void Add(string url, int version, string text) { cached[url + "#" + version] = text; }
		internal static string Get(string url, int version) { string text; return cached.TryGetValue(url + "#" + version, out text) ? text : null; }
		public static bool IsVersionCached(string url, int version) { return cached.ContainsKey(url + "#" + version); }
	}

	/// <summary>A download. file:// reads the file; http:// fetches through HttpClient, which honours the http proxy setting.</summary>
	public class WWW
	{
		public string error { get; private set; }
		public bool isDone { get; private set; }
		public string text { get; private set; }
		public AssetBundle assetBundle { get; private set; }

		public WWW(string url)
		{
			try
			{
				if (url.StartsWith("file://")) text = File.ReadAllText(url.Substring(7));
				else
					using (var http = new HttpClient { Timeout = TimeSpan.FromSeconds(10) })
					{
						var response = http.GetAsync(url).GetAwaiter().GetResult();
						if (!response.IsSuccessStatusCode) error = (int)response.StatusCode + " " + response.ReasonPhrase;
						else text = response.Content.ReadAsStringAsync().GetAwaiter().GetResult();
					}
			}
			catch (Exception e) { error = e.Message; }
			isDone = true;
		}
		WWW() { }
		/// <summary>Builds the bundle from the cache when that version is there; else fetches it and caches it.</summary>
		public static WWW LoadFromCacheOrDownload(string url, int version)
		{
			string cachedText = Caching.Get(url, version);
			var w = cachedText != null ? new WWW { text = cachedText, isDone = true } : new WWW(url);
			if (w.error == null)
			{
				w.assetBundle = new AssetBundle(w.text.Split('\n').Select(l => l.Trim()).Where(l => l.Length > 0));
				Caching.Add(url, version, w.text);
			}
			return w;
		}
		public void Dispose() { }
	}

	public enum iPhoneGeneration
	{
		Unknown, iPhone, iPhone3G, iPhone3GS, iPodTouch1Gen, iPodTouch2Gen, iPodTouch3Gen, iPad1Gen, iPhone4, iPodTouch4Gen, iPad2Gen
	}
	public static class iPhoneSettings
	{
		/// <summary>The device model: a host setting.</summary>
		public static iPhoneGeneration generation = iPhoneGeneration.iPhone4;
	}
	public enum iPhoneMovieControlMode { Full, Minimal, CancelOnTouch, Hidden }
	public static class iPhoneUtils
	{
		/// <summary>Logs the movie it would play.</summary>
		public static void PlayMovie(string path, Color bgColor, iPhoneMovieControlMode controlMode)
		{
			Debug.Log("PlayMovie " + path);
		}
	}
}
