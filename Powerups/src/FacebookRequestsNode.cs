using System.Collections.Generic;

/// <summary>
/// The app requests the user has.
/// </summary>
public class FacebookRequestsNode : JSONNode
{
	public List<FacebookRequestNode> data;
}
