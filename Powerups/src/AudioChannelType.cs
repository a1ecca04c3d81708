/// <summary>
/// The channels whose volume is set apart.
/// </summary>
public enum AudioChannelType
{
	Music,
	Character
}
