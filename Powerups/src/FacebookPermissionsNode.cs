using System.Collections.Generic;

/// <summary>
/// The user's permissions.
/// </summary>
public class FacebookPermissionsNode : JSONNode
{
	public List<FacebookPermissionsDataNode> data;
}
