using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

/// <summary>
/// Users by id, each a FacebookUserNode.
/// </summary>
public class FacebookUsersNode : JSONNode
{
	[JsonExtensionData]
	public Dictionary<string, JToken> users;
}
