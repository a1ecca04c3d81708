/*
 * Maps each FacebookWrapper method one to one onto a static SocialSdk call and keeps no state of
 * its own. Session status is read live from SocialSdk.isLoggedIn.
 */
using Melvadex;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Passes each call to the social network SDK as it is and reports its results through the
/// callbacks.
/// </summary>
public class FacebookWrapperOfficial : FacebookWrapper
{
	public override void Initialize(string applicationId)
	{
		// The end of initialization goes to FacebookAccess.OnInitComplete, not to a callback
		// passed in by the caller.
		SocialSdk.Init(applicationId, FacebookAccess.OnInitComplete);
	}
	
	public override bool IsSessionValid()
	{
		return SocialSdk.isLoggedIn;
	}
	
	public override void Login(SocialDelegate callback)
	{
		// Login is the same call as LoginWithPermissions with an empty scope string.
		SocialSdk.Login(string.Empty, callback);
	}
	
	public override void LoginWithPermissions(string scope, SocialDelegate callback)
	{
		SocialSdk.Login(scope, callback);
	}
	
	public override void Logout()
	{
		SocialSdk.Logout();
	}
	
	public override void GraphAPI(string query, HttpMethod method, SocialDelegate callback = null, Dictionary<string, string> formData = null)
	{
		SocialSdk.API(query, method, callback, formData);
	}
	
	/// <summary>
	/// Here the callback has no default, so any call with fewer than four arguments takes the
	/// dictionary overload.
	/// </summary>
	public override void GraphAPI(string query, HttpMethod method, SocialDelegate callback, WWWForm formData)
	{
		SocialSdk.API(query, method, callback, formData);
	}
	
	public override void ShowRequestDialog(string message, string[] to = null, List<object> filters = null, string[] excludeIds = null, int? maxRecipients = null, string data = "", string title = "", SocialDelegate callback = null, string actionType = null, string objectId = null)
	{
		// All ten arguments pass through in the same order, so an empty data or title reaches the
		// SDK as an empty string.
		SocialSdk.AppRequest(message, to, filters, excludeIds, maxRecipients, data, title, callback, actionType, objectId);
	}
}
