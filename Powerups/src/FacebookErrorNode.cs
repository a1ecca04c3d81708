/// <summary>
/// An error answer.
/// </summary>
public class FacebookErrorNode : JSONNode
{
	public FacebookErrorDataNode error;
}
