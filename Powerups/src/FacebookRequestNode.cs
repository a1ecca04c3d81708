/// <summary>
/// One app request: its id, who sent it and its data.
/// </summary>
public class FacebookRequestNode : JSONNode
{
	public string id;
	public FacebookUserNode from;
	public string data;
}
