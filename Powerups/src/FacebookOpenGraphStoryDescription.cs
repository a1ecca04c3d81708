/*
 * Holds the attributes of one Open Graph story read from XML and starts a poster for it.
 */
using System;
using System.Collections.Generic;
using System.Xml.Linq;
using UnityEngine;

public class FacebookOpenGraphStoryDescription : Description
{
	public string action;
	public string objectType;
	public string objectId;
	public bool explicitAction;

	public FacebookOpenGraphStoryDescription()
	{
		
	}
	
	public override void InitializeFromXml(XElement element)
	{
		base.InitializeFromXml(element);

		// A missing attribute leaves action, objectType and objectId null and explicitAction
		// false.
		action = Description.ParseStringXmlAttribute(element, "action", null);
		objectType = Description.ParseStringXmlAttribute (element, "objectType", null);
		objectId = Description.ParseStringXmlAttribute (element, "objectId", null);
		explicitAction = Description.ParseBoolXmlAttribute (element, "explicitAction", false);
		
	}
	
	public void Post(Action<FacebookResponseType> completionHandler, Dictionary<string,string> parameters = null)
	{
		// explicitAction is passed as the provideLogin flag, so only explicit stories can start a
		// login.
		FacebookPoster.PublishOpenGraphStory(this, completionHandler, explicitAction, parameters);
	}
}
