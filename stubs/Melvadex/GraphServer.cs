// Stand-in for the social network's Graph server: an in-memory graph of the player (me) and their
// friends, each a profile that may hold a "score", with the player's permissions, likes,
// achievements and posts, and the app requests sent to each person. It answers the versioned Graph
// paths the SDK stand-in passes on from what the host seeded and what the game posted. The host
// may seed friends and requests, mark permissions that the login dialog declines, and have the
// next calls answer that the access token is no longer valid. Reset gives a fresh graph.
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Melvadex
{
	public static class GraphServer
	{
		private const string PUBLISH_PERMISSION = "publish_actions";

		public static JObject me;
		public static List<JObject> friends;
		public static List<string> declinedPermissions;
		public static List<string> likes;
		public static List<string> achievements;
		public static List<JObject> requests;
		public static List<JObject> posts;
		public static int oauthErrorsToAnswer;
		internal static Dictionary<string, string> permissions;
		private static int nextId;

		static GraphServer()
		{
			Reset();
		}

		public static void Reset()
		{
			me = JObject.Parse("{\"id\":\"1000\",\"first_name\":\"Sam\",\"last_name\":\"Frost\",\"gender\":\"female\","
				+ "\"age_range\":{\"min\":21},\"picture\":{\"data\":{\"url\":\"https://graph.example/1000/picture\"}},\"installed\":true}");
			friends = new List<JObject>();
			declinedPermissions = new List<string>();
			permissions = new Dictionary<string, string>();
			likes = new List<string>();
			achievements = new List<string>();
			requests = new List<JObject>();
			posts = new List<JObject>();
			oauthErrorsToAnswer = 0;
			nextId = 1;
		}

		/// <summary>
		/// Sends a request from one person to others; the answer is the request dialog's.
		/// </summary>
		public static JObject AddRequest(JObject from, string[] to, string message, string data)
		{
			JObject request = new JObject();
			request["id"] = NextId();
			request["from"] = Fields(from, "id,first_name,picture");
			request["to"] = new JArray(to);
			request["message"] = message;
			request["data"] = data;
			requests.Add(request);

			JObject answer = new JObject();
			answer["request"] = request["id"];
			answer["to"] = request["to"];
			return answer;
		}

		internal static void Ask(string permission)
		{
			permissions[permission] = declinedPermissions.Contains(permission) ? "declined" : "granted";
		}

		internal static SocialResult Error(string type, string message)
		{
			// The error object holds only message and type here; the real Graph API also sends a
			// numeric code in each error.
			JObject error = new JObject();
			error["message"] = message;
			error["type"] = type;

			SocialResult result = new SocialResult();
			result.Error = message;
			result.Text = new JObject(new JProperty("error", error)).ToString(Formatting.None);
			return result;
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
			string[] parts = path.Split(new char[] { '/' }, StringSplitOptions.RemoveEmptyEntries);
			Dictionary<string, string> parameters = new Dictionary<string, string>();
			if (pathAndQuery.Length > 1)
			{
				// Values are kept exactly as written, with no percent-decoding, unlike the real
				// server, which decodes URL-encoded query parameters.
				foreach (Match match in Regex.Matches(pathAndQuery[1], "([^&=]+)=([^&]*)"))
				{
					parameters[match.Groups[1].Value] = match.Groups[2].Value;
				}
			}
			string fields = parameters.ContainsKey("fields") ? parameters["fields"] : "id,first_name,last_name";
			string[] ids = parameters.ContainsKey("ids") ? parameters["ids"].Split(',') : new string[0];

			JToken answer = null;
			if (method == HttpMethod.GET)
			{
				answer = Get(path, parts, fields, ids);
			}
			else if (method == HttpMethod.POST)
			{
				if (!permissions.ContainsKey(PUBLISH_PERMISSION) || permissions[PUBLISH_PERMISSION] != "granted")
				{
					return Error("OAuthException", "(#200) Requires extended permission: " + PUBLISH_PERMISSION);
				}
				answer = Post(path, parts, form ?? new Dictionary<string, string>());
			}
			else if (ids.Length > 0)
			{
				JObject deleted = new JObject();
				foreach (string id in ids)
				{
					deleted[id] = DeleteRequest(id);
				}
				answer = deleted;
			}
			else if (parts.Length == 1)
			{
				answer = DeleteRequest(parts[0]);
			}

			if (answer == null)
			{
				return Error("GraphMethodException", "Unsupported " + method + " request: " + query);
			}

			SocialResult result = new SocialResult();
			result.Text = answer.ToString(Formatting.None);
			return result;
		}

		private static JToken Get(string path, string[] parts, string fields, string[] ids)
		{
			List<JObject> entries = new List<JObject>();

			if (path == "/me")
			{
				return Fields(me, fields);
			}
			else if (path == "/me/permissions")
			{
				foreach (KeyValuePair<string, string> permission in permissions)
				{
					JObject entry = new JObject();
					entry["permission"] = permission.Key;
					entry["status"] = permission.Value;
					entries.Add(entry);
				}
			}
			else if (path.StartsWith("/me/likes/"))
			{
				if (likes.Contains(parts[2]))
				{
					entries.Add(new JObject(new JProperty("id", parts[2])));
				}
			}
			else if (path == "/me/friends")
			{
				foreach (JObject friend in friends)
				{
					entries.Add(Fields(friend, fields));
				}
			}
			else if (path == string.Empty && ids.Length > 0)
			{
				JObject users = new JObject();
				foreach (JObject person in People())
				{
					if (Array.IndexOf(ids, (string)person["id"]) >= 0)
					{
						users[(string)person["id"]] = Fields(person, fields);
					}
				}
				return users;
			}
			else if (parts.Length == 2 && parts[1] == "scores")
			{
				List<JObject> players = People();
				players.RemoveAll(delegate(JObject person) { return person["score"] == null; });
				players.Sort(delegate(JObject a, JObject b) { return ((int)b["score"]).CompareTo((int)a["score"]); });

				foreach (JObject player in players)
				{
					JObject entry = new JObject();
					entry["user"] = Fields(player, "id,first_name,picture");
					entry["score"] = player["score"];
					entries.Add(entry);
				}
			}
			else if (path == "/me/achievements")
			{
				foreach (string url in achievements)
				{
					JObject achievement = new JObject(new JProperty("url", url));
					entries.Add(new JObject(new JProperty("data", new JObject(new JProperty("achievement", achievement)))));
				}
			}
			else if (path == "/me/apprequests")
			{
				foreach (JObject request in requests)
				{
					foreach (JToken recipient in request["to"])
					{
						if ((string)recipient == (string)me["id"])
						{
							entries.Add(request);
						}
					}
				}
			}
			else
			{
				return null;
			}

			return new JObject(new JProperty("data", new JArray(entries)));
		}

		private static JToken Post(string path, string[] parts, Dictionary<string, string> form)
		{
			if (path == "/me/scores")
			{
				me["score"] = int.Parse(form["score"]);
				return true;
			}
			else if (path == "/me/achievements")
			{
				achievements.Add(form["achievement"]);
				return new JObject(new JProperty("id", NextId()));
			}
			else if (path == "/me/feed" || path == "/me/photos"
				|| (parts.Length == 2 && parts[0] == "me" && parts[1].Contains(":")))
			{
				JObject post = new JObject();
				post["id"] = NextId();
				post["path"] = path;
				post["fields"] = JObject.FromObject(form);
				posts.Add(post);
				return new JObject(new JProperty("id", post["id"]));
			}

			return null;
		}

		private static bool DeleteRequest(string id)
		{
			return requests.RemoveAll(delegate(JObject request) { return (string)request["id"] == id; }) > 0;
		}

		private static List<JObject> People()
		{
			List<JObject> people = new List<JObject>(friends);
			people.Insert(0, me);
			return people;
		}

		private static JObject Fields(JObject person, string fields)
		{
			JObject selected = new JObject();
			foreach (string field in fields.Split(','))
			{
				if (person[field] != null)
				{
					selected[field] = person[field];
				}
			}
			return selected;
		}

		private static string NextId()
		{
			return me["id"] + "_" + nextId++;
		}
	}
}
