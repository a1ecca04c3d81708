using System.Collections.Generic;

/// <summary>
/// The user's friends.
/// </summary>
public class FacebookFriendsNode : JSONNode
{
	public List<FacebookUserNode> data;
}
