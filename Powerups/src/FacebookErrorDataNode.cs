/// <summary>
/// What went wrong, and its type, such as "OAuthException".
/// </summary>
public class FacebookErrorDataNode : JSONNode
{
	public string message;
	public string type;
}
