/// <summary>
/// Base for debug behaviours that perform a one-off action when Start runs.
/// </summary>
public abstract class DebugActionDescription : DebugDescription
{
	public abstract void Start();
}
