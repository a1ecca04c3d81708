using System.Collections.Generic;

/// <summary>
/// A user's profile, with the fields its query asks for.
/// </summary>
public class FacebookUserNode : JSONNode
{
	public string id;
	public string first_name;
	public string last_name;
	public string gender;
	public Dictionary<string, int> age_range;
	public FacebookPictureNode picture;
	public bool installed;
}
