/*
 * Base for one-shot Facebook posts. Start checks the session and the publish_actions permission;
 * if either is missing, it logs in through EnsurePermissions and waits for loginEvent. Once logged
 * in, the subclass's OnPost sends the request and reports back through Complete. Complete may log
 * out and retry the login after an OAuth error. The static helpers create a poster and start it.
 */
using System;
using Melvadex;
using System.Collections.Generic;

public abstract class FacebookPoster
{
	/// <summary>
	/// The only permission checked before posting.
	/// </summary>
	private static readonly List<FacebookPermissionType> REQUIRED_PUBLISH_PERMISSIONS = new List<FacebookPermissionType> { FacebookPermissionType.publish_actions };
	public bool provideLogin;
	public Action<FacebookResponseType> completionHandler;
	/// <summary>
	/// How many extra login attempts Complete may make after OAuth errors.
	/// </summary>
	public int loginRetryCount = 1;

	public FacebookPoster(bool provideLogin, Action<FacebookResponseType> completionHandler)
	{
		this.provideLogin = provideLogin;
		this.completionHandler = completionHandler;
	}

	public void Start()
	{
		if (FacebookAccess.IsSessionValid() == false)
		{
			Login();
		}
		else if (FacebookAccess.HasPermissions(REQUIRED_PUBLISH_PERMISSIONS) == false)
		{
			Login();
		}
		else
		{
			OnLoggedIn();
		}
	}
	
	private void Login()
	{
		if (provideLogin)
		{
			// Removing before adding keeps this poster subscribed only once, even if Login runs
			// again during a retry.
			FacebookAccess.loginEvent -= OnLoginEvent;
			FacebookAccess.loginEvent += OnLoginEvent;

			FacebookAccess.EnsurePermissions(REQUIRED_PUBLISH_PERMISSIONS);
		}
		else
		{
			Complete(FacebookResponseType.ERROR);
		}
	}
	
	private void OnLoginEvent(bool success)
	{
		// Unsubscribes first, so later login events from other callers do not reach this poster.
		FacebookAccess.loginEvent -= OnLoginEvent;
		if (success)
		{
			// Both queries start without waiting for their results before OnLoggedIn runs.
			FacebookAccess.QueryBasicInfo(null);
			FacebookAccess.QueryPermissions(null);

			OnLoggedIn();
		}
		else
		{
			Complete(FacebookResponseType.ERROR);
		}
	}
	
	protected virtual void OnLoggedIn()
	{
		OnPost();
	}
	
	/// <summary>
	/// Every result goes straight to the handler, except OAUTH_ERROR with provideLogin: that logs
	/// out and retries login while loginRetryCount is positive, then reports the error.
	/// </summary>
	protected void Complete(FacebookResponseType responseType)
	{
		if ((responseType != FacebookResponseType.OAUTH_ERROR) || (provideLogin == false))
		{
			if (completionHandler != null)
			{
				completionHandler(responseType);
			}
		}
		else if (responseType == FacebookResponseType.OAUTH_ERROR)
		{
			FacebookAccess.Logout();
			// The post-decrement checks the old value. With the default of 1, the first OAuth
			// error retries the login and a second one goes to the handler.
			if (loginRetryCount-- > 0)
			{
				Login();
			}
			else
			{
				if (completionHandler != null)
				{
					completionHandler(responseType);
				}
			}
		}
	}

	public static void PublishOpenGraphStory(FacebookOpenGraphStoryDescription storyDescription, Action<FacebookResponseType> completionHandler, bool provideLogin, Dictionary<string, string> parameters = null)
	{
		FacebookOpenGraphPoster poster = new FacebookOpenGraphPoster(storyDescription, completionHandler, provideLogin, parameters);
		poster.Start();
	}
	
	public static void PostImage(byte[] image, string message, Action<FacebookResponseType> completionHandler)
	{
		FacebookImagePoster poster = new FacebookImagePoster(image, message, completionHandler);
		poster.Start();
	}
	
	public static void PostFeed(string message, string link, string linkName, string linkToImage, string caption, string description, string actionName, string actionLink, Action<FacebookResponseType> completionHandler)
	{
		FacebookFeedPoster poster = new FacebookFeedPoster(message, link, linkName, linkToImage, caption, description, actionName, actionLink, completionHandler);
		poster.Start();
	}
	
	protected abstract void OnPost();
}
