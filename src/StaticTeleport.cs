/// <summary>
/// Holds one global flag, TeleportScene, shared across scenes and initially false.
/// </summary>
public static class StaticTeleport
{
	public static bool TeleportScene = false;
}
