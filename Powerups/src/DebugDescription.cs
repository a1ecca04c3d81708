/// <summary>
/// Common base type for behaviours attached to debug menu entries.
/// </summary>
public abstract class DebugDescription : Description
{
}
