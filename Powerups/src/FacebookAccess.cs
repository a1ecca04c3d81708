/*
 * Static front end for Facebook login, permissions and Graph API calls. It hands the platform work
 * to a FacebookWrapper and keeps the login, user and permission results in a shared FacebookCache.
 * Login results come back through OnLogin, which fills the cache before it fires loginEvent. Read
 * queries go through PerformQuery, which classifies each result with GetResponseType and parses
 * successful bodies into a JSONNode subtype. Permission checks such as HasPermission read only the
 * cached permissions, so QueryPermissions must have succeeded at least once for them to return
 * true.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using Melvadex;
using UnityEngine;
using EventExtension;

public class FacebookAccess
{

	/// <summary>
	/// Seconds that DelayedInit waits, through WaitForSeconds, before it initializes the wrapper.
	/// </summary>
	private const int DELAY_BEFORE_INITIALIZE = 1;
	/// <summary>
	/// Prefix added to every Graph path, so "/me/scores" is sent as "/v2.2/me/scores".
	/// </summary>
	private const string VERSION = "/v2.2";
	
	public static event Action initEvent;
	public static event Action<bool> loginEvent;
	public static event Action logoutEvent;
	public static event Action<bool> facebookComposerCompletedEvent;

	/// <summary>
	/// Becomes true only in OnInitComplete.
	/// </summary>
	public static bool isInitialized { get; private set; }
	/// <summary>
	/// When set, IsSupported reports false whatever the wrapper says.
	/// </summary>
	public static bool isDisabled { get; set; }

	/// <summary>
	/// Set by Initialize and read by HasMinimumPermissions.
	/// </summary>
	private static List<FacebookPermissionType> minimumRequiredPermissions;
	private static FacebookWrapper facebookWrapper = new FacebookWrapperOfficial();
	/// <summary>
	/// One cache shared by all static members; Logout empties it.
	/// </summary>
	private static FacebookCache cache = new FacebookCache();

	public static FacebookLoginNode GetLogin()
	{
		return cache.GetLogin();
	}

	public static FacebookUserNode GetUser()
	{
		return cache.GetUser();
	}

	public static FacebookPermissionsNode GetPermissions()
	{
		return cache.GetNode<FacebookPermissionsNode>();
	}

	/// <summary>
	/// With a runner, initialization is deferred through a coroutine on that MonoBehaviour; without
	/// one, the wrapper is initialized at once. The permission list is stored in both cases.
	/// </summary>
	public static void Initialize(string applicationId, List<FacebookPermissionType> permissions, MonoBehaviour runner = null)
	{
		FacebookAccess.minimumRequiredPermissions = permissions;

		if (runner != null)
		{
			runner.StartCoroutine(DelayedInit(applicationId));
		}
		else
		{
			facebookWrapper.Initialize (applicationId);
		}
	}

	private static IEnumerator DelayedInit(string applicationId)
	{
		yield return new WaitForSeconds(DELAY_BEFORE_INITIALIZE);

		facebookWrapper.Initialize(applicationId);
	}

	/// <summary>
	/// Marks initialization as done and fires initEvent; no method in this class calls it.
	/// </summary>
	public static void OnInitComplete()
	{
		isInitialized = true;

		initEvent.Fire();
	}

	public static void Login()
	{
		facebookWrapper.Login(OnLogin);
	}

	/// <summary>
	/// Joins the enum names into a comma-separated scope: [email, publish_actions] gives
	/// "email,publish_actions," and the trim makes it "email,publish_actions". An empty list sends
	/// an empty scope. The enum names are sent as they stand.
	/// </summary>
	public static void LoginWithPermissions(List<FacebookPermissionType> permissions)
	{
		string scope = string.Empty;

		foreach (var permission in permissions)
		{
			scope += permission.ToString() + ",";
		}

		if (scope.Length > 0)
		{
			scope = scope.TrimEnd(',');
		}

		facebookWrapper.LoginWithPermissions(scope, OnLogin);
	}

	[Obsolete("This method adds the email permission, please use the list based method which does not")]
	public static void LoginWithPermissions(FacebookPermissionType[] permissions)
	{
		// Adds email to the front of the array unless it is already there.
		permissions = AddUniquePermission(permissions, FacebookPermissionType.email);

		LoginWithPermissions(new List<FacebookPermissionType>(permissions));
	}

	/// <summary>
	/// Copies the array into a list and inserts the extra permission at index 0 only when it is
	/// absent. For example, [publish_actions] plus email gives [email, publish_actions], while an
	/// array that already holds email comes back in the same order.
	/// </summary>
	private static FacebookPermissionType[] AddUniquePermission(FacebookPermissionType[] permissions, FacebookPermissionType additionalPermission)
	{
		List<FacebookPermissionType> list = new List<FacebookPermissionType>();

		list.AddRange(permissions);

		if (!list.Contains (additionalPermission))
		{
			list.Insert(0, additionalPermission);
		}

		return list.ToArray();
	}
	
	/// <summary>
	/// Callback for both login paths. Success is judged by the wrapper's session state, not by
	/// result.Error. The login node is parsed and cached only on success, but loginEvent fires in
	/// both cases.
	/// </summary>
	public static void OnLogin(SocialResult result)
	{
		bool wasSuccessful = facebookWrapper.IsSessionValid();

		if (wasSuccessful)
		{
			FacebookLoginNode loginNode = new FacebookLoginNode();
			
			loginNode.Initialize(result.Text);
			
			cache.SetLogin (loginNode);
		}
		
		loginEvent.Fire (wasSuccessful);
	}

	public static void OnFacebookComposerCompletedEvent(bool success)
	{
		// This event is checked for null before it is raised, unlike the others, which go through
		// Fire.
		if (facebookComposerCompletedEvent != null)
		{
			facebookComposerCompletedEvent (success);
		}
	}

	/// <summary>
	/// isDisabled is checked first, then a missing wrapper; only after both does the wrapper's own
	/// answer count.
	/// </summary>
	public static bool IsSupported()
	{
		if ( isDisabled)
			return false;

		if (facebookWrapper == null)
			return false;

		return facebookWrapper.IsSupported();
	}

	/// <summary>
	/// Logs in again only if the session is gone or a cached permission is missing. Otherwise it
	/// fires loginEvent with success and keeps the cached login.
	/// </summary>
	public static void EnsurePermissions(List<FacebookPermissionType> permissions)
	{
		if (IsSessionValid() == false)
		{
			LoginWithPermissions(permissions);
		}
		else if (HasPermissions(permissions) == false)
		{
			LoginWithPermissions(permissions);
		}
		else
		{
			loginEvent.Fire(true);
		}
	}

	[Obsolete("Please use method with list parameter instead")]
	public static void EnsurePermissions(FacebookPermissionType[] permissions)
	{
		EnsurePermissions(new List<FacebookPermissionType>(permissions));
	}

	public static void QueryPermissions(Action<FacebookResponseType> completionHandler)
	{
		string query = "/me/permissions";
		
		// On SUCCESS the parsed node replaces the cached permissions; the optional handler gets
		// only the response type.
		PerformQuery<FacebookPermissionsNode>(query, HttpMethod.GET,
			delegate (FacebookResponseType responseType, FacebookPermissionsNode facebookPermissions)
			{
				if (responseType == FacebookResponseType.SUCCESS)
				{
					cache.SetPermissions(facebookPermissions);
				}

				if (completionHandler != null)
				{
					completionHandler(responseType);
				}
			}
		);
	}

	/// <summary>
	/// Matches the enum name against each cached entry's permission string and also requires status
	/// "granted". A "declined" entry, or no cached permissions at all, gives false.
	/// </summary>
	public static bool HasPermission(FacebookPermissionType permission)
	{
		string permissionValue = permission.ToString();

		if ( cache.HasPermissions() == false)
			return false;

		foreach (FacebookPermissionsDataNode node in cache.GetPermissions().data)
		{
			if (node.permission == permissionValue && node.status == "granted")
			{
				return true;
			}
		}

		return false;
	}

	public static bool HasPermissions()
	{
		return cache.HasPermissions();
	}

	/// <summary>
	/// True only when every listed permission is granted; an empty list gives true.
	/// </summary>
	public static bool HasPermissions(List<FacebookPermissionType> permissions)
	{
		foreach (FacebookPermissionType permission in permissions)
		{
			if (HasPermission(permission) == false)
			{
				return false;
			}
		}

		return true;
	}

	[Obsolete("Please use list-based method instead")]
	public static bool HasPermissions(FacebookPermissionType[] permissions)
	{
		return HasPermissions(new List<FacebookPermissionType>(permissions));
	}

	/// <summary>
	/// Checks the list given to Initialize; an empty list gives true.
	/// </summary>
	public static bool HasMinimumPermissions()
	{
		foreach (FacebookPermissionType permission in minimumRequiredPermissions)
		{
			if (HasPermission(permission) == false)
			{
				return false;
			}
		}

		return true;
	}
	
	/// <summary>
	/// A result with no Error is SUCCESS. Otherwise a non-empty body is parsed as an error node,
	/// and the type "OAuthException" maps to OAUTH_ERROR, which FacebookPoster.Complete uses to log
	/// out and retry. Any other error, or an empty body, gives ERROR.
	/// </summary>
	public static FacebookResponseType GetResponseType(SocialResult result)
	{
		if (string.IsNullOrEmpty(result.Error))
		{
			return FacebookResponseType.SUCCESS;
		}
		else 
		{
			if (string.IsNullOrEmpty(result.Text) == false)
			{
				FacebookErrorNode error = new FacebookErrorNode();
				
				error.Initialize(result.Text);
				
				if (error.error.type.Equals("OAuthException"))
				{
					return FacebookResponseType.OAUTH_ERROR;
				}
			}
			
			return FacebookResponseType.ERROR;
		}
	}

	public static bool IsSessionValid()
	{
		return facebookWrapper.IsSessionValid();
	}
	
	public static void Logout()
	{
		// Clears the cache from memory and storage before the wrapper logs out, so no listener of
		// logoutEvent sees old data.
		cache.ClearAll();
		
		facebookWrapper.Logout();

		logoutEvent.Fire();
	}

	/// <summary>
	/// Both overloads prepend VERSION. This one takes string form fields; the WWWForm overload
	/// carries binary data such as image uploads.
	/// </summary>
	public static void GraphAPI(string query, HttpMethod method, SocialDelegate callback = null, Dictionary<string, string> formData = null)
	{
		facebookWrapper.GraphAPI(VERSION + query, method, callback, formData);
	}

	public static void GraphAPI(string query, HttpMethod method, SocialDelegate callback, WWWForm formData)
	{
		facebookWrapper.GraphAPI(VERSION + query, method, callback, formData);
	}

	public static bool IsFacebookComposerSupported()
	{
		return facebookWrapper.IsFacebookComposerSupported ();
	}

	public static void ShowFacebookComposer(string message, string imagePath, string link)
	{
		facebookWrapper.ShowFacebookComposer (message, imagePath, link);
	}

	public static void GetLikeStatus(string appId, Action<FacebookResponseType, FacebookLikesNode> completionHandler)
	{
		string query = "/me/likes/" + appId;
		
		PerformQuery(query, HttpMethod.GET, completionHandler);
	}

	public static bool HasBasicInfo()
	{
		return cache.HasUser();
	}

	public static void QueryBasicInfo(Action<FacebookResponseType> completionHandler)
	{
		// On SUCCESS the user node is cached, which is what HasBasicInfo and GetUser read.
		string query = "/me?fields=id,first_name,last_name,gender,age_range,picture";
		
		PerformQuery<FacebookUserNode>(query, HttpMethod.GET,
			delegate (FacebookResponseType responseType, FacebookUserNode facebookUserNode)
			{
				if (responseType == FacebookResponseType.SUCCESS)
				{
					cache.SetUser(facebookUserNode);
				}

				if (completionHandler != null)
				{
					completionHandler(responseType);
				}
			}
		);
	}

	public static void GetFriends(Action<FacebookResponseType, FacebookFriendsNode> completionHandler)
	{
		string query = "/me/friends?fields=id,first_name,last_name,picture,installed";
		
		PerformQuery(query, HttpMethod.GET, completionHandler);
	}
	
	public static void GetUsers(List<string> ids, Action<FacebookResponseType, FacebookUsersNode> completionHandler)
	{
		// For ["1","2"] the query becomes "?ids=1,2&fields=…", sent as "/v2.2?ids=1,2&fields=…".
		string idString = string.Join(",", ids.ToArray());
		
		string query = "?ids=" + idString + "&fields=id,first_name,last_name,picture,installed";
		
		PerformQuery(query, HttpMethod.GET, completionHandler);
	}
	
	public static void GetScores(Action<FacebookResponseType, FacebookScoresNode> completionHandler)
	{
		string query = "/YOUR_FACEBOOK_APP_ID/scores?fields=user.fields(id,first_name,picture),score";
		
		PerformQuery(query, HttpMethod.GET, completionHandler);
	}
	
	public static void PostScore(int score, Action<bool, FacebookResponseType> completionHandler)
	{
		Dictionary<string, string> formData = new Dictionary<string, string>();
		formData["score"] = score.ToString();
		
		string query = "/me/scores";

		// Calls the wrapper directly instead of PerformQuery, because the reply is a plain text
		// body, not JSON.
		facebookWrapper.GraphAPI(VERSION + query, HttpMethod.POST, 
			delegate (SocialResult result)
			{
				FacebookResponseType responseType = GetResponseType(result);

				bool success = false;

				if (responseType == FacebookResponseType.SUCCESS)
				{
					if (string.IsNullOrEmpty(result.Text) == false)
					{
						// Success needs both a SUCCESS response and a body equal to "true" in any
						// case. The handler is called without a null check, so it must be
						// non-null.
						success = (result.Text.ToLower() == "true");
					}
				}

				completionHandler(success, responseType);
			}, formData);
	}
	
	public static void GetAchievements(Action<FacebookResponseType, FacebookAchievementsNode> completionHandler)
	{
		string query = "/me/achievements?limit=1000&fields=data";
		
		PerformQuery(query, HttpMethod.GET, completionHandler);
	}
	
	public static void PostAchievement<T>(string achievementURL, Action<FacebookResponseType, T> completionHandler, T userObject)
	{
		Dictionary<string, string> formData = new Dictionary<string, string>();
		formData["achievement"] = achievementURL;
		
		string query = "/me/achievements";

		// The returned id node is ignored; the handler receives the caller's userObject back
		// together with the response type.
		PerformQuery<FacebookIDResponseNode>(query, HttpMethod.POST,
			delegate (FacebookResponseType responseType, FacebookIDResponseNode idNode)
			{
				completionHandler(responseType, userObject);
			}, formData);

	}

	public static void ShowRequestDialog(string title, List<string> to, string message, List<object> filters = null, string data = "", Action<bool> completionHandler = null, string actionType = null, string objectId = null)
	{
		string[] toArray = null;
		if (to != null)
		{
			toArray = to.ToArray ();
		}

		// excludeIds and maxRecipients are always passed as null.
		facebookWrapper.ShowRequestDialog(message, toArray, filters, null, null, data, title,
			delegate(SocialResult result)
			{
				bool success = false;

				if (string.IsNullOrEmpty(result.Error))
				{
					FacebookRequestDialogResponseNode requestResponseNode = new FacebookRequestDialogResponseNode();
			
					requestResponseNode.Initialize(result.Text);

					// The dialog counts as successful only when there is no error and the parsed
					// response is not cancelled.
					success = !requestResponseNode.cancelled;
				}
				if (completionHandler != null)
				{
					completionHandler(success);
				}
			}, actionType, objectId);
	}

	public static void GetRequests(Action<FacebookResponseType, FacebookRequestsNode> completionHandler)
	{
		string query = "/me/apprequests?fields=from.fields(id,first_name,picture),data";
		
		PerformQuery(query, HttpMethod.GET, completionHandler);
	}

	public static void DeleteRequest(string requestId)
	{
		string query = "/" + requestId;

		// The result callback is empty, so the outcome of the delete is never reported.
		facebookWrapper.GraphAPI(VERSION + query, HttpMethod.DELETE,
		                       delegate (SocialResult result)
		                       {
		}, (Dictionary<string, string>)null);
	}

	public static void DeleteRequests(List<string> requestIds)
	{
		// Deletes several requests in one call by joining the ids with commas.
		string query = "/?ids=" + string.Join(",", requestIds.ToArray());
		
		facebookWrapper.GraphAPI(VERSION + query, HttpMethod.DELETE,
		                       delegate (SocialResult result)
		                       {
		}, (Dictionary<string, string>)null);
	}
	
	/// <summary>
	/// T must be a JSONNode subtype with a parameterless constructor. A node is built and parsed
	/// only on SUCCESS; for any other response the handler receives null together with the type.
	/// Every result is logged on the Facebook debug channel.
	/// </summary>
	private static void PerformQuery<T>(string query, HttpMethod httpMethod, Action<FacebookResponseType, T> completionHandler, Dictionary<string, string> formData = null) where T : JSONNode, new()
	{
		facebookWrapper.GraphAPI(VERSION + query, httpMethod,
			delegate (SocialResult result)
			{
				FacebookResponseType responseType = GetResponseType (result);

				DebugUtils.Log(CreateQueryDebugString(query, httpMethod, formData, result), DebugConstantCore.DEBUG_CHANNEL_FACEBOOK);

				T queryResult = null;

				if (responseType == FacebookResponseType.SUCCESS)
				{
					queryResult = new T ();
					queryResult.Initialize (result.Text);
				}

				if (completionHandler != null)
				{
					completionHandler (responseType, queryResult);
				}
			}, formData);
	}

	/// <summary>
	/// The message holds the method, the query without the version prefix, each form field as
	/// key=value, and then either the result text or the error.
	/// </summary>
	private static string CreateQueryDebugString(string query, HttpMethod httpMethod, Dictionary<string, string> formData, SocialResult result)
	{
		string message = "FacebookAccess.PerformQuery " + httpMethod + " " + query + ", ";

		if (formData != null)
		{
			foreach (string key in formData.Keys)
			{
				message += key + "=" + formData[key] + ", ";
			}
		}

		if (string.IsNullOrEmpty(result.Error))
		{
			message += "result=" + result.Text;
		}
		else
		{
			message += "error=" + result.Error;
		}

		return message;
	}
}
