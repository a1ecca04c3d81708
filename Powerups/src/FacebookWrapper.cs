/*
 * Abstract gateway to the Facebook platform that FacebookAccess calls for initialization,
 * sessions, login, Graph requests and dialogs.
 */
using Melvadex;
using System.Collections.Generic;
using UnityEngine;

public abstract class FacebookWrapper
{

	public abstract void Initialize(string applicationId);
	
	public abstract bool IsSessionValid();
	
	public abstract void Login(SocialDelegate callback);

	public abstract void LoginWithPermissions(string scope, SocialDelegate callback);

	public abstract void Logout();

	public abstract void GraphAPI(string query, HttpMethod method, SocialDelegate callback = null, Dictionary<string,string> formData = null);

	public abstract void GraphAPI(string query, HttpMethod method, SocialDelegate callback, WWWForm formData);

	public abstract void ShowRequestDialog(string message, string[] to=null, List<object> filters=null, string[] excludeIds=null, int? maxRecipients=null, string data="", string title="", SocialDelegate callback = null, string actionType=null, string objectId=null);

	/// <summary>
	/// By default the composer is reported as unsupported, and ShowFacebookComposer does nothing.
	/// </summary>
	public virtual bool IsFacebookComposerSupported()
	{
		return false;
	}
	
	public virtual void ShowFacebookComposer(string message, string imagePath, string link)
	{
	}

	/// <summary>
	/// By default the platform is reported as supported; FacebookAccess.IsSupported still checks
	/// isDisabled first.
	/// </summary>
	public virtual bool IsSupported()
	{
		return true;
	}
}
