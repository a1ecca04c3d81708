/*
 * Posts one Open Graph action to the Graph API, using a story description and optional extra
 * parameters. The login and permission work is done by FacebookPoster before OnPost runs.
 */
using System;
using System.Collections.Generic;
using Melvadex;

public class FacebookOpenGraphPoster : FacebookPoster
{
	private FacebookOpenGraphStoryDescription storyDescription;
	private Dictionary<string,string> parameters;

	public FacebookOpenGraphPoster(FacebookOpenGraphStoryDescription storyDescription, Action<FacebookResponseType> completionHandler, bool provideLogin, Dictionary<string, string> parameters = null) : base(provideLogin, completionHandler)
	{
		this.storyDescription = storyDescription;
		this.completionHandler = completionHandler;
		this.parameters = parameters;
	}
	
	protected override void OnPost()
	{
		// A null dictionary is replaced here; a caller's dictionary is changed in place by the
		// entries added below.
		if (parameters == null)
		{
			parameters = new Dictionary<string, string>();
		}
		
		// The object type is the parameter name and the object id its value.
		parameters[storyDescription.objectType] = storyDescription.objectId;
		
		if (storyDescription.explicitAction)
		{
			// Added only for explicit stories.
			parameters["fb:explicitly_shared"] = "true";
		}
		
		FacebookAccess.GraphAPI("/me/pororogame:" + storyDescription.action, HttpMethod.POST,
		delegate (SocialResult result)
		{
			FacebookResponseType responseType = FacebookAccess.GetResponseType(result);
			
			Complete(responseType);
		}, parameters);
	}
}
