/// <summary>
/// One permission and its status, "granted" or "declined".
/// </summary>
public class FacebookPermissionsDataNode : JSONNode
{
	public string permission;
	public string status;
}
