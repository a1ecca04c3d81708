// Stand-in for the social network SDK's calls: initialise, the session, log in and out, Graph
// calls and the request dialog, answered at once by the in-memory GraphServer. The login dialog
// grants each permission asked for but those the host marked declined; the request dialog with no
// recipients sends to the friends, leaving out excludeIds and stopping at maxRecipients. The host
// may set the next login or request dialog to be cancelled.
using System;
using System.Collections.Generic;
using Newtonsoft.Json.Linq;
using UnityEngine;

namespace Melvadex
{
	public static class SocialSdk
	{
		public static bool cancelNextLogin;
		public static bool cancelNextRequestDialog;
		public static bool isLoggedIn { get; private set; }

		public static void Init(string appId, Action onInitComplete)
		{
			onInitComplete();
		}

		public static void Login(string scope, SocialDelegate callback)
		{
			SocialResult result = new SocialResult();
			if (cancelNextLogin)
			{
				cancelNextLogin = false;
				result.Text = "{\"cancelled\":true}";
			}
			else
			{
				isLoggedIn = true;
				foreach (string permission in scope.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries))
				{
					GraphServer.Ask(permission);
				}

				List<string> granted = new List<string>();
				foreach (KeyValuePair<string, string> permission in GraphServer.permissions)
				{
					if (permission.Value == "granted")
					{
						granted.Add(permission.Key);
					}
				}

				JObject login = new JObject();
				login["user_id"] = GraphServer.me["id"];
				login["access_token"] = "token-" + GraphServer.me["id"];
				login["granted_scopes"] = string.Join(",", granted.ToArray());
				result.Text = login.ToString();
			}
			if (callback != null)
			{
				callback(result);
			}
		}

		public static void Logout()
		{
			isLoggedIn = false;
		}

		public static void API(string query, HttpMethod method, SocialDelegate callback, Dictionary<string, string> formData)
		{
			SocialResult result = isLoggedIn ? GraphServer.Handle(query, method, formData) : GraphServer.Error("OAuthException", "An active access token must be used");
			if (callback != null)
			{
				callback(result);
			}
		}

		public static void API(string query, HttpMethod method, SocialDelegate callback, WWWForm formData)
		{
			Dictionary<string, string> fields = new Dictionary<string, string>(formData.fields);
			foreach (KeyValuePair<string, byte[]> data in formData.binaryData)
			{
				fields[data.Key] = Convert.ToBase64String(data.Value);
			}
			API(query, method, callback, fields);
		}

		public static void AppRequest(string message, string[] to, List<object> filters, string[] excludeIds,
			int? maxRecipients, string data, string title, SocialDelegate callback, string actionType, string objectId)
		{
			SocialResult result;
			if (!isLoggedIn)
			{
				result = GraphServer.Error("OAuthException", "An active access token must be used");
			}
			else if (cancelNextRequestDialog)
			{
				cancelNextRequestDialog = false;
				result = new SocialResult();
				result.Text = "{\"cancelled\":true}";
			}
			else
			{
				string[] recipients = to ?? Recipients(excludeIds, maxRecipients);
				result = new SocialResult();
				result.Text = GraphServer.AddRequest(GraphServer.me, recipients, message, data).ToString();
			}
			if (callback != null)
			{
				callback(result);
			}
		}

		private static string[] Recipients(string[] excludeIds, int? maxRecipients)
		{
			List<string> recipients = new List<string>();
			foreach (JObject friend in GraphServer.friends)
			{
				if (recipients.Count == maxRecipients)
				{
					break;
				}
				if (excludeIds == null || Array.IndexOf(excludeIds, (string)friend["id"]) < 0)
				{
					recipients.Add((string)friend["id"]);
				}
			}
			return recipients.ToArray();
		}
	}
}
