using System.Collections.Generic;

/// <summary>
/// The pages the user likes among those asked for.
/// </summary>
public class FacebookLikesNode : JSONNode
{
	public List<FacebookIDResponseNode> data;
}
