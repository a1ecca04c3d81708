using System.Collections.Generic;

/// <summary>
/// A user's picture; data holds its url.
/// </summary>
public class FacebookPictureNode : JSONNode
{
	public Dictionary<string, string> data;
}
