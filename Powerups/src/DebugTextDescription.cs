/// <summary>
/// Base for debug behaviours exposing an editable string through paired SetText and GetText.
/// </summary>
public abstract class DebugTextDescription : DebugDescription
{
	public abstract void SetText(string text);

	public abstract string GetText();
}
