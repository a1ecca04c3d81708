/// <summary>
/// The outcome of a social network call.
/// </summary>
public enum FacebookResponseType
{
	SUCCESS,
	ERROR,
	OAUTH_ERROR,
	DIDNT_SEND
}
