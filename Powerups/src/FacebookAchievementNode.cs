using System.Collections.Generic;

/// <summary>
/// One achievement the user has; data["achievement"]["url"] names it.
/// </summary>
public class FacebookAchievementNode : JSONNode
{
	public Dictionary<string, Dictionary<string, string>> data;
}
