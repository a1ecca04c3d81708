/// <summary>
/// The permissions the game asks for, named as the social network names them.
/// </summary>
public enum FacebookPermissionType
{
	email,
	publish_actions
}
