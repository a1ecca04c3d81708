/// <summary>
/// The result of a login.
/// </summary>
public class FacebookLoginNode : JSONNode
{
	public string user_id;
	public string access_token;
	public string granted_scopes;
}
