// Stand-in for the social network's Graph server: an in-memory graph of one user (profile,
// granted permissions, likes, score, achievements, app requests and posts) that answers the
// versioned Graph paths the SDK stand-in passes on. The host may have the next calls answer that
// the access token is no longer valid. Reset gives a fresh graph.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Melvadex
{
	public static class GraphServer
	{
		public static JObject me;
		public static List<string> permissions;
		public static List<string> likes;
		public static int? score;
		public static List<string> achievements;
		public static List<JObject> requests;
		public static List<JObject> posts;
		public static int oauthErrorsToAnswer;
		private static int nextId;

		static GraphServer()
		{
			Reset();
		}

		public static void Reset()
		{
			me = JObject.Parse("{\"id\":\"1000\",\"first_name\":\"Sam\",\"last_name\":\"Frost\",\"gender\":\"female\","
				+ "\"age_range\":{\"min\":21},\"picture\":{\"data\":{\"url\":\"https://graph.example/1000/picture\"}},\"installed\":true}");
			permissions = new List<string>();
			likes = new List<string>();
			score = null;
			achievements = new List<string>();
			requests = new List<JObject>();
			posts = new List<JObject>();
			oauthErrorsToAnswer = 0;
			nextId = 1;
		}

		internal static void Grant(string permission)
		{
			if (!permissions.Contains(permission))
			{
				permissions.Add(permission);
			}
		}

		internal static SocialResult Error(string type, string message)
		{
			SocialResult result = new SocialResult();
			result.Error = message;
			result.Text = new JObject(new JProperty("error", new JObject(new JProperty("message", message), new JProperty("type", type)))).ToString(Formatting.None);
			return result;
		}

		internal static JObject AddRequest(string message, string[] to, string data)
		{
			JObject request = new JObject(new JProperty("id", NextId()), new JProperty("from", Fields("id,first_name,picture")),
				new JProperty("to", new JArray(to ?? new string[0])), new JProperty("message", message), new JProperty("data", data));
			requests.Add(request);
			return new JObject(new JProperty("request", request["id"]), new JProperty("to", request["to"]));
		}

		internal static SocialResult Handle(string query, HttpMethod method, Dictionary<string, string> form)
		{
			if (oauthErrorsToAnswer > 0)
			{
				oauthErrorsToAnswer--;
				return Error("OAuthException", "Error validating access token");
			}
			string[] pathAndQuery = Regex.Replace(query, "^/v[0-9.]+", string.Empty).Split('?');
			string path = pathAndQuery[0].TrimEnd('/');
			Dictionary<string, string> parameters = new Dictionary<string, string>();
			if (pathAndQuery.Length > 1)
			{
				foreach (Match match in Regex.Matches(pathAndQuery[1], "([^&=]+)=([^&]*)"))
				{
					parameters[match.Groups[1].Value] = match.Groups[2].Value;
				}
			}
			string[] ids = parameters.ContainsKey("ids") ? parameters["ids"].Split(',') : new string[0];
			string[] parts = path.Split(new char[] { '/' }, StringSplitOptions.RemoveEmptyEntries);
			JToken answer = null;

			if (method == HttpMethod.GET)
			{
				if (path == "/me")
				{
					answer = Fields(parameters.ContainsKey("fields") ? parameters["fields"] : "id,first_name,last_name");
				}
				else if (path == "/me/permissions")
				{
					answer = Data(permissions.Select(p => new JObject(new JProperty("permission", p), new JProperty("status", "granted"))));
				}
				else if (path.StartsWith("/me/likes/"))
				{
					answer = Data(likes.Where(id => id == parts[2]).Select(id => new JObject(new JProperty("id", id))));
				}
				else if (path == "/me/friends")
				{
					answer = Data(new JObject[0]);
				}
				else if (path == string.Empty && ids.Length > 0)
				{
					answer = new JObject(ids.Where(id => id == (string)me["id"]).Select(id => new JProperty(id, Fields("id,first_name,last_name,picture,installed"))));
				}
				else if (parts.Length == 2 && parts[1] == "scores")
				{
					answer = Data(score.HasValue ? new JObject[] { new JObject(new JProperty("user", Fields("id,first_name,picture")), new JProperty("score", score.Value)) } : new JObject[0]);
				}
				else if (path == "/me/achievements")
				{
					answer = Data(achievements.Select(url => new JObject(new JProperty("data", new JObject(new JProperty("achievement", new JObject(new JProperty("url", url))))))));
				}
				else if (path == "/me/apprequests")
				{
					answer = Data(requests);
				}
			}
			else if (method == HttpMethod.POST)
			{
				if (path == "/me/scores")
				{
					score = int.Parse(form["score"]);
					answer = true;
				}
				else if (path == "/me/achievements")
				{
					achievements.Add(form["achievement"]);
					answer = new JObject(new JProperty("id", NextId()));
				}
				else if (path == "/me/feed" || path == "/me/photos" || (parts.Length == 2 && parts[0] == "me" && parts[1].Contains(":")))
				{
					JObject post = new JObject(new JProperty("id", NextId()), new JProperty("path", path), new JProperty("fields", JObject.FromObject(form ?? new Dictionary<string, string>())));
					posts.Add(post);
					answer = new JObject(new JProperty("id", post["id"]));
				}
			}
			else if (ids.Length > 0)
			{
				answer = new JObject(ids.Select(id => new JProperty(id, requests.RemoveAll(r => (string)r["id"] == id) > 0)));
			}
			else if (parts.Length == 1)
			{
				answer = requests.RemoveAll(r => (string)r["id"] == parts[0]) > 0;
			}

			if (answer == null)
			{
				return Error("GraphMethodException", "Unsupported " + method + " request: " + query);
			}
			SocialResult result = new SocialResult();
			result.Text = answer.ToString(Formatting.None);
			return result;
		}

		private static JObject Fields(string fields)
		{
			return new JObject(fields.Split(',').Where(field => me[field] != null).Select(field => new JProperty(field, me[field])));
		}

		private static JObject Data(IEnumerable<JObject> entries)
		{
			return new JObject(new JProperty("data", new JArray(entries)));
		}

		private static string NextId()
		{
			return (me["id"] + "_" + nextId++);
		}
	}
}
