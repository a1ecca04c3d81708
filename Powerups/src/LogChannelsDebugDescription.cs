using System.Collections.Generic;

/// <summary>
/// Edits DebugUtils' enabled log channels as a comma-separated list and keeps them.
/// </summary>
public class LogChannelsDebugDescription : DebugTextDescription
{
	public override string GetText()
	{
		return string.Join(",", DebugUtils.channels.ToArray());
	}
	
	public override void SetText(string text)
	{
		List<string> channels = new List<string>();
		foreach (string channel in text.Split(','))
		{
			if (channel.Trim().Length > 0)
			{
				channels.Add(channel.Trim());
			}
		}
		
		DebugUtils.channels = channels;
		DebugUtils.WriteChannels();
	}
}
