using UnityEngine;

/// <summary>
/// Pauses and resumes the whole game: stops scaled time and tells the enemies, which subscribe
/// to OnGamePause and OnGameResume.
/// </summary>
public static class PauseManager
{
	/// <summary>
	/// What the pause events call: a method with no arguments.
	/// </summary>
	public delegate void PauseEvent();

	/// <summary>
	/// Raised by PauseGame, after time has stopped.
	/// </summary>
	public static event PauseEvent OnGamePause;

	/// <summary>
	/// Raised by ResumeGame, after time runs again.
	/// </summary>
	public static event PauseEvent OnGameResume;

	/// <summary>
	/// True while the game is paused.
	/// </summary>
	public static bool Pause;

	/// <summary>
	/// Stops the game: Time.timeScale 0, Pause true, then raises OnGamePause.
	/// </summary>
	public static void PauseGame()
	{
		Time.timeScale = 0f;
		Pause = true;
		if (OnGamePause != null)
		{
			OnGamePause();
		}
	}

	/// <summary>
	/// Undoes PauseGame: Time.timeScale 1, Pause false, then raises OnGameResume.
	/// </summary>
	public static void ResumeGame()
	{
		Time.timeScale = 1f;
		Pause = false;
		if (OnGameResume != null)
		{
			OnGameResume();
		}
	}
}
