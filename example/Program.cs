// The start: does the engine host's part and no more. It registers the title screen and the menu
// as levels built in code, loads the first, runs frames, passes the input given on the command
// line, and prints what the game shows (its GUI calls) each time it changes, and what it logs.
//
//   dotnet run --project example -- [--prefs FILE] [--screen WxH] [wait:S | click:X,Y | type:TEXT]...
using System;
using System.Linq;
using UnityEngine;

static class Program
{
	static string lastScreen = "";

	static void Main(string[] args)
	{
		string prefs = "prefs.txt";
		int w = 480, h = 320;
		var steps = args.ToList();
		for (int i = 0; i < steps.Count - 1; i++)
		{
			if (steps[i] == "--prefs") { prefs = steps[i + 1]; steps.RemoveRange(i--, 2); }
			else if (steps[i] == "--screen") { var s = steps[i + 1].Split('x'); w = int.Parse(s[0]); h = int.Parse(s[1]); steps.RemoveRange(i--, 2); }
		}
		Engine.Reset(prefs);
		Engine.SetScreen(w, h);
		Engine.OnLog = line => Console.WriteLine("log: " + line);
		Engine.RegisterLevel("Title", Title);
		Engine.RegisterLevel("Menu", Menu);
		Engine.LoadLevel();
		Run(0.1f);
		foreach (var step in steps)
		{
			string value = step.Substring(step.IndexOf(':') + 1);
			if (step.StartsWith("click:")) { var p = value.Split(','); Engine.Click(float.Parse(p[0]), float.Parse(p[1])); Console.WriteLine("> click " + value); Run(0.02f); }
			else if (step.StartsWith("type:")) { Engine.Type(value); Console.WriteLine("> type " + value); Run(0.02f); }
			else if (step.StartsWith("wait:")) Run(float.Parse(value));
		}
		Run(0.1f);
	}

	/// <summary>Runs frames for that long and prints the screen whenever it changes.</summary>
	static void Run(float seconds)
	{
		for (int i = 0; i < Mathf.CeilToInt(seconds / Engine.FrameTime); i++)
		{
			string level = Application.loadedLevelName;
			Engine.Frame();
			string screen = "[" + level + "]\n" + string.Join("\n", Engine.GuiCalls.Select(c => "  " + c));
			if (screen != lastScreen) Console.WriteLine(screen);
			lastScreen = screen;
		}
	}

	static Texture2D Blank(string name, int w, int h) { return new Texture2D(w, h) { name = name }; }

	/// <summary>The title screen: the profile picker, with blank placeholder art.</summary>
	static void Title()
	{
		var go = new GameObject("ProfilesMenu");
		go.SetActive(false);
		var menu = go.AddComponent<ProfilesMenu>();
		menu.Caja = Blank("Caja", 200, 160);
		menu.Boton = Blank("Boton", 160, 60);
		menu.Delete = Blank("Delete", 60, 60);
		menu.Yes = Blank("Yes", 120, 60);
		menu.No = Blank("No", 120, 60);
		menu.style = menu.style3G = menu.styleHD = menu.styleb = menu.style2 = new GUIStyle();
		menu.style23G = menu.style2HD = menu.style3 = menu.style33G = menu.style3HD = new GUIStyle();
		menu.DeleteText = new[] { "Delete profile?", "¿Borrar perfil?", "Effacer le profil ?", "Delete profile?" };
		menu.TextoAOcultar = new GameObject("TextoAOcultar");
		menu.PosicionesPerfil = new[] { new Vector2(0.3f, 0), new Vector2(0, 0), new Vector2(-0.3f, 0) };
		menu.PosicionesDelete = new[] { new Vector2(0.3f, -0.3f), new Vector2(0, -0.3f), new Vector2(-0.3f, -0.3f) };
		menu.PosicionesNombre = new[] { new Vector2(0.3f, 0.2f), new Vector2(0, 0.2f), new Vector2(-0.3f, 0.2f) };
		go.SetActive(true);
	}

	/// <summary>The menu: the options screen and the menu sound.</summary>
	static void Menu()
	{
		var go = new GameObject("Opciones");
		go.SetActive(false);
		var options = go.AddComponent<Opciones>();
		options.Titulo = new[] { "Options", "Opciones", "Options", "Options" };
		options.Sonido = new[] { "Sound", "Sonido", "Son", "Sound" };
		options.Idioma = new[] { "Language", "Idioma", "Langue", "Language" };
		options.Idiomas = new[] { "English", "Español", "Français", "Japanese" };
		options.OnOff = new[] { Blank("On", 80, 40), Blank("Off", 80, 40) };
		options.Estilo = options.Estilo3G = options.EstiloHD = new GUIStyle();
		options.JLabels = new GameObject[0];
		options.BonusDisabled = new GameObject[0];
		go.AddComponent<SonidoMenu>();
		go.SetActive(true);
	}
}
