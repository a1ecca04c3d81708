/// <summary>
/// The id of what a call created.
/// </summary>
public class FacebookIDResponseNode : JSONNode
{
	public string id;
}
