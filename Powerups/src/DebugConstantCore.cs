/// <summary>
/// Holds shared debug channel name constants, here a single Facebook channel.
/// </summary>
public class DebugConstantCore
{
	public const string DEBUG_CHANNEL_FACEBOOK = "FACEBOOK";
	
}
