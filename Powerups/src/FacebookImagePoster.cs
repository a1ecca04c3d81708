/*
 * Uploads raw image bytes with an optional message as a photo on the user's profile.
 * FacebookPoster handles the login; this class only builds the multipart form and posts it.
 */
using System;
using Melvadex;
using UnityEngine;

public class FacebookImagePoster : FacebookPoster
{
	public byte[] image;
	public string message;
	
	/// <summary>
	/// Always passes true for provideLogin, so a missing session starts a login.
	/// </summary>
	public FacebookImagePoster(byte[] image, string message, Action<FacebookResponseType> completionHandler) : base(true, completionHandler)
	{
		this.image = image;
		this.message = message;
	}
	
	protected override void OnPost()
	{
		// A WWWForm is used because the image goes as binary data in the "source" field.
		WWWForm formData = new WWWForm();

		if (image != null)
		{
			formData.AddBinaryData("source", image);
		}

		if (message != null)
		{
			formData.AddField("message", message);
		}
		
		FacebookAccess.GraphAPI("/me/photos", HttpMethod.POST,
		                      delegate (SocialResult result)
		                      {
			FacebookResponseType responseType = FacebookAccess.GetResponseType(result);
			
			Complete(responseType);
		}, formData);
	}
}
