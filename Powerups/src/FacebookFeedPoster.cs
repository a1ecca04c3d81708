using System;
using System.Collections.Generic;
using Melvadex;
using Utils;

/// <summary>
/// Posts to the user's feed. The first name must be cached because every text is localised with a
/// "name" replacement.
/// </summary>
public class FacebookFeedPoster : FacebookPoster
{
	// Facebook Feed parameters - See https://developers.facebook.com/docs/graph-api/reference/v2.2/post

	// The message - appears in the User's feed
	public string message;

	// The link attached to this post. This could either by a link to a website or a link that the application can respond to.
	public string link;

	// The name or title of the link (or application if a message is not specified on an app link)
	public string linkName;

	// Link to an image representative of the link. This could either be a hosted image or an image in the application's asset folder
	public string linkToImage;

	// The caption of the link (appears beneath the link name)
	public string caption;

	// The description of the link (appears beneath the link caption)
	public string description;

	// The action name (commonly "join now")
	public string actionName;

	// The action link to go to when selecting the action - both actionName and actionLink must be specified and link must still be present
	public string actionLink;
	
	public FacebookFeedPoster(string message, string link, string linkName, string linkToImage, string caption, string description, string actionName, string actionLink, Action<FacebookResponseType> completionHandler) : base(true, completionHandler)
	{
		this.message = message;
		this.link = link;
		this.linkName = linkName;
		this.linkToImage = linkToImage;
		this.caption = caption;
		this.description = description;
		this.actionName = actionName;
		this.actionLink = actionLink;
		this.completionHandler = completionHandler;
	}
	
	/// <summary>
	/// Uses the cached profile when there is one; otherwise it queries the profile before posting.
	/// </summary>
	protected override void OnLoggedIn()
	{
		if (FacebookAccess.HasBasicInfo())
		{
			OnPost();
		}
		else
		{
			FacebookAccess.QueryBasicInfo(this.OnGetUserIdComplete);
		}
	}
	
	/// <summary>
	/// Checks the cache rather than responseType, so a profile cached earlier still allows the
	/// post. Otherwise the query's result goes to Complete.
	/// </summary>
	private void OnGetUserIdComplete(FacebookResponseType responseType)
	{
		if (FacebookAccess.HasBasicInfo())
		{
			OnPost();
		}
		else
		{
			Complete(responseType);
		}
	}
	
	/// <summary>
	/// Every field passes through LocalizationUtils.Get, so fields hold input that Get accepts.
	/// Null fields are left out of the form.
	/// </summary>
	protected override void OnPost()
	{
		LocalizationUtils.SetReplacementText("name", FacebookAccess.GetUser().first_name);

		Dictionary<string, string> formData = new Dictionary<string, string>();
		
		if (message != null)
		{
			formData.Add("message", LocalizationUtils.Get(message));
		}

		if (link != null)
		{
			formData.Add("link", LocalizationUtils.Get(link));
		}

		if (linkName != null)
		{
			formData.Add("name", LocalizationUtils.Get(linkName));
		}

		if (linkToImage != null)
		{
			formData.Add("picture", LocalizationUtils.Get(linkToImage));
		}

		if (caption != null)
		{
			formData.Add("caption", LocalizationUtils.Get(caption));
		}

		if (description != null)
		{
			formData.Add("description", LocalizationUtils.Get(description));
		}

		// Sent only when both name and link are set, as a one-element JSON array built by string
		// concatenation.
		if (actionName != null && actionLink != null)
		{
			formData.Add("actions", "[{\"name\":\"" + LocalizationUtils.Get(actionName) + "\",\"link\":\"" + LocalizationUtils.Get(actionLink) + "\"}]");
		}
		
		FacebookAccess.GraphAPI("/me/feed", HttpMethod.POST,
		                      delegate (SocialResult result)
		                      {
			FacebookResponseType responseType = FacebookAccess.GetResponseType(result);
			
			Complete(responseType);
		}, formData);
	}
}
