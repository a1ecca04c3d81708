/// <summary>
/// The state of the level that pickup weights are refreshed for.
/// </summary>
public class LevelContext
{
}
