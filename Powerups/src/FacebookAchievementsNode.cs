using System.Collections.Generic;

/// <summary>
/// The achievements the user has.
/// </summary>
public class FacebookAchievementsNode : JSONNode
{
	public List<FacebookAchievementNode> data;
}
