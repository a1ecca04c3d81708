using System.Collections.Generic;

/// <summary>
/// The outcome of the request dialog: the request sent, or cancelled.
/// </summary>
public class FacebookRequestDialogResponseNode : JSONNode
{
	public bool cancelled;
	public string request;
	public List<string> to;
}
