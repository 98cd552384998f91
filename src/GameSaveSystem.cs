using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Profiles and saved progress, all kept in PlayerPrefs.
/// Three profile slots hold a name each ("User0Name" .. "User2Name"). Every other key belongs to
/// a user and starts with the user's name: "&lt;user&gt;SavedKeys" lists the keys registered for
/// that user, "&lt;user&gt;LastLoadedLevel" is the level reached and "&lt;user&gt;Level&lt;N&gt;" holds
/// the saved object states of level N. Object states are first recorded in memory for the loaded
/// level and written to the user's save by SaveLevelToDisk.
/// </summary>
public static class GameSaveSystem
{
	const int Slots = 3;
	const char Separador = '|';
	const char SeparadorEstado = '#';

	static string UsuarioActual = string.Empty;

	// Recorded and not yet written states, per level index and object name. A null state means
	// the object was unsaved.
	static readonly Dictionary<int, Dictionary<string, string>> Pendientes = new Dictionary<int, Dictionary<string, string>>();

	//Perfiles

	/// <summary>
	/// True if the slot (0 to 2) holds a profile.
	/// </summary>
	public static bool UserExist(int slot)
	{
		return NameForUser(slot) != string.Empty;
	}

	/// <summary>
	/// The name of the profile in the slot, "" if the slot is empty.
	/// </summary>
	public static string NameForUser(int slot)
	{
		return PlayerPrefs.GetString(ClaveUsuario(slot), string.Empty);
	}

	/// <summary>
	/// Selects the profile in the slot; an empty slot first gets a new profile with that name.
	/// Changing user drops the states recorded and not yet written.
	/// </summary>
	public static void SetUser(int slot, string name)
	{
		if (!UserExist(slot))
		{
			PlayerPrefs.SetString(ClaveUsuario(slot), name ?? string.Empty);
		}
		string seleccionado = NameForUser(slot);
		if (seleccionado != UsuarioActual)
		{
			Pendientes.Clear();
		}
		UsuarioActual = seleccionado;
	}

	/// <summary>
	/// The selected profile's name, the prefix of its keys; "" when none is selected.
	/// </summary>
	public static string GetCurrentUser()
	{
		return UsuarioActual;
	}

	/// <summary>
	/// Deletes the profile in the slot and every key registered for that user, saved levels
	/// included. If it was the selected profile, none is selected afterwards.
	/// </summary>
	public static void ClearUserData(int slot)
	{
		string usuario = NameForUser(slot);
		if (usuario != string.Empty)
		{
			foreach (string clave in Lista(usuario + "SavedKeys"))
			{
				PlayerPrefs.DeleteKey(clave);
			}
			PlayerPrefs.DeleteKey(usuario + "SavedKeys");
			if (usuario == UsuarioActual)
			{
				UsuarioActual = string.Empty;
				Pendientes.Clear();
			}
		}
		PlayerPrefs.DeleteKey(ClaveUsuario(slot));
	}

	/// <summary>
	/// Registers a key (already prefixed with the user's name) as part of the current user's
	/// save, so ClearUserData deletes it.
	/// </summary>
	public static void AddSavedKey(string key)
	{
		string lista = UsuarioActual + "SavedKeys";
		List<string> claves = Lista(lista);
		if (!claves.Contains(key))
		{
			claves.Add(key);
			PlayerPrefs.SetString(lista, string.Join(Separador.ToString(), claves.ToArray()));
		}
	}

	//Niveles

	/// <summary>
	/// Saves the loaded level as the last one the current user reached.
	/// </summary>
	public static void SetLastLoadedLevel()
	{
		SetLastLoadedLevel(Application.loadedLevel);
	}

	/// <summary>
	/// Saves that level index as the last one the current user reached.
	/// </summary>
	public static void SetLastLoadedLevel(int level)
	{
		string clave = UsuarioActual + "LastLoadedLevel";
		PlayerPrefs.SetInt(clave, level);
		AddSavedKey(clave);
	}

	/// <summary>
	/// The last level index saved for that user, 0 if none.
	/// </summary>
	public static int GetLastLoadedLevel(string userName)
	{
		return PlayerPrefs.GetInt(userName + "LastLoadedLevel", 0);
	}

	//Objetos

	/// <summary>
	/// Records, for the loaded level, that the named object is in that state (replacing what was
	/// recorded for it). It reaches the user's save with SaveLevelToDisk.
	/// </summary>
	public static void SaveObjectState(string name, SaveObject.States state)
	{
		Pendiente(Application.loadedLevel)[name] = state.ToString();
	}

	/// <summary>
	/// Records, for the loaded level, that the named object is no longer saved in any state.
	/// </summary>
	public static void UnSaveObject(string name)
	{
		Pendiente(Application.loadedLevel)[name] = null;
	}

	/// <summary>
	/// Writes what was recorded for that level index into the current user's save and forgets
	/// it. A negative index, or a level with nothing recorded, writes nothing.
	/// </summary>
	public static void SaveLevelToDisk(int level)
	{
		Dictionary<string, string> pendiente;
		if (level < 0 || !Pendientes.TryGetValue(level, out pendiente) || pendiente.Count == 0)
		{
			return;
		}
		Dictionary<string, string> estados = Guardados(level);
		Aplicar(estados, pendiente);
		string clave = ClaveNivel(level);
		List<string> entradas = new List<string>();
		foreach (KeyValuePair<string, string> par in estados)
		{
			entradas.Add(par.Key + SeparadorEstado + par.Value);
		}
		PlayerPrefs.SetString(clave, string.Join(Separador.ToString(), entradas.ToArray()));
		AddSavedKey(clave);
		Pendientes.Remove(level);
	}

	/// <summary>
	/// Applies that level's states, saved to disk and recorded since, to the objects of the
	/// running scene, found by name: one saved as OPEN, DESACTIVATE or REMOVED receives
	/// SavedAsActive, one saved in any other state is removed.
	/// </summary>
	public static void LoadLevel(int level)
	{
		Dictionary<string, string> estados = Guardados(level);
		Dictionary<string, string> pendiente;
		if (Pendientes.TryGetValue(level, out pendiente))
		{
			Aplicar(estados, pendiente);
		}
		foreach (KeyValuePair<string, string> par in estados)
		{
			GameObject objeto = GameObject.Find(par.Key);
			if (objeto == null)
			{
				continue;
			}
			if (par.Value == SaveObject.States.OPEN.ToString()
				|| par.Value == SaveObject.States.DESACTIVATE.ToString()
				|| par.Value == SaveObject.States.REMOVED.ToString())
			{
				objeto.SendMessage("SavedAsActive", SendMessageOptions.DontRequireReceiver);
			}
			else
			{
				UnityEngine.Object.Destroy(objeto);
			}
		}
	}

	// Lays the recorded states over the saved ones; a null state removes the object's entry.
	static void Aplicar(Dictionary<string, string> estados, Dictionary<string, string> pendiente)
	{
		foreach (KeyValuePair<string, string> par in pendiente)
		{
			if (par.Value == null)
			{
				estados.Remove(par.Key);
			}
			else
			{
				estados[par.Key] = par.Value;
			}
		}
	}

	static string ClaveUsuario(int slot)
	{
		return "User" + slot + "Name";
	}

	static string ClaveNivel(int level)
	{
		return UsuarioActual + "Level" + level;
	}

	static Dictionary<string, string> Pendiente(int level)
	{
		Dictionary<string, string> pendiente;
		if (!Pendientes.TryGetValue(level, out pendiente))
		{
			pendiente = new Dictionary<string, string>();
			Pendientes[level] = pendiente;
		}
		return pendiente;
	}

	// The states written to the current user's save for that level, by object name.
	static Dictionary<string, string> Guardados(int level)
	{
		Dictionary<string, string> estados = new Dictionary<string, string>();
		foreach (string entrada in Lista(ClaveNivel(level)))
		{
			int corte = entrada.LastIndexOf(SeparadorEstado);
			if (corte > 0)
			{
				estados[entrada.Substring(0, corte)] = entrada.Substring(corte + 1);
			}
		}
		return estados;
	}

	static List<string> Lista(string key)
	{
		string valor = PlayerPrefs.GetString(key, string.Empty);
		List<string> lista = new List<string>();
		if (valor != string.Empty)
		{
			lista.AddRange(valor.Split(Separador));
		}
		return lista;
	}
}
