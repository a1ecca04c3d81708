/// <summary>
/// The version of the game, sent with crash logs and kept with cloud saves.
/// </summary>
public static class GameVersion
{
	public const string APP_VERSION = "1.0.0";
}
