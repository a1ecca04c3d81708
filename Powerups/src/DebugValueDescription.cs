/// <summary>
/// Base for debug behaviours exposing an editable float through paired SetValue and GetValue.
/// </summary>
public abstract class DebugValueDescription : DebugDescription
{
	public abstract void SetValue(float value);

	public abstract float GetValue();
}
