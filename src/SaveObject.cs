/// <summary>
/// Holds the states that scripts save their objects in through GameSaveSystem.SaveObjectState.
/// </summary>
public class SaveObject
{
	/// <summary>
	/// The saved states. On a level's load, GameSaveSystem sends SavedAsActive to an object saved
	/// as OPEN, DESACTIVATE or REMOVED, and removes an object saved in any other state.
	/// </summary>
	public enum States
	{
		Dead,
		DESTROY,
		MUERTO,
		Taken,
		REMOVED,
		Died,
		Defeated,
		ended,
		Destroyed,
		SPECIAL01,
		OPEN,
		DESACTIVATE
	}
}
