// Stand-in for the social network SDK's calls: initialise, the session, log in and out, Graph
// calls and the request dialog, answered at once by the in-memory GraphServer. The host may set
// the next login or request dialog to be cancelled.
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
		public static string applicationId { get; private set; }
		public static bool isLoggedIn { get; private set; }

		public static void Init(string appId, Action onInitComplete)
		{
			applicationId = appId;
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
					GraphServer.Grant(permission);
				}
				JObject login = new JObject();
				login["user_id"] = GraphServer.me["id"];
				login["access_token"] = "token-" + GraphServer.me["id"];
				login["granted_scopes"] = string.Join(",", GraphServer.permissions.ToArray());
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

		public static void AppRequest(string message, string[] to, string data, string title, SocialDelegate callback)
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
				result = new SocialResult();
				result.Text = GraphServer.AddRequest(message, to, data).ToString();
			}
			if (callback != null)
			{
				callback(result);
			}
		}
	}
}
