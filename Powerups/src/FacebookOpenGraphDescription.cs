/*
 * Reads a list of Open Graph stories from XML and publishes the one whose action name matches a
 * request.
 */
using System;
using System.Collections.Generic;
using System.Xml.Linq;
using UnityEngine;

public class FacebookOpenGraphDescription : Description
{

	public List<FacebookOpenGraphStoryDescription> stories = new List<FacebookOpenGraphStoryDescription>();
	
	public FacebookOpenGraphDescription()
	{
		
	}
	
	public override void InitializeFromXml(XElement element)
	{
		base.InitializeFromXml(element);

		// Each "story" child element becomes one story description, in document order.
		foreach (var storyElement in element.Elements("story"))
		{
			FacebookOpenGraphStoryDescription storyDescription = new FacebookOpenGraphStoryDescription();
			
			storyDescription.InitializeFromXml(storyElement);

			stories.Add(storyDescription);
		}
	}

	/// <summary>
	/// If no story matches, the handler receives DIDNT_SEND and nothing is sent.
	/// </summary>
	public void Post(string action, Action<FacebookResponseType> completionHandler, Dictionary<string,string> parameters = null)
	{
		FacebookOpenGraphStoryDescription storyDescription = FindStory(action);

		if (storyDescription != null)
		{
			storyDescription.Post(completionHandler, parameters);
		}
		else
		{
			if (completionHandler != null)
			{
				completionHandler(FacebookResponseType.DIDNT_SEND);
			}
		}
	}

	/// <summary>
	/// Returns the first story whose action equals the argument, or null.
	/// </summary>
	public FacebookOpenGraphStoryDescription FindStory(string action)
	{
		foreach (FacebookOpenGraphStoryDescription storyDescription in stories)
		{
			if (storyDescription.action == action)
			{
				return storyDescription;
			}
		}
		
		return null;
	}
}
