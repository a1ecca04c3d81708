/*
 * Drives FacebookAccess and FacebookPoster against GraphServer and SocialSdk. Static lists and
 * flags on those two let a test seed friends, decline permissions, cancel the next login or
 * dialog, and inspect what was posted. Callbacks are expected to run before each call returns, so
 * outcomes gathers them as strings and a single list assertion checks both the results and their
 * order. Most tests log in through LogIn first.
 */
using System;
using System.Collections.Generic;
using Melvadex;
using Newtonsoft.Json.Linq;
using UnityEngine;
using Xunit;

public class FacebookTests
{
	/// <summary>
	/// Shared one-item permission list asking only for publish_actions.
	/// </summary>
	private static readonly List<FacebookPermissionType> PUBLISH = new List<FacebookPermissionType> { FacebookPermissionType.publish_actions };

	private List<string> outcomes = new List<string>();

	/// <summary>
	/// xUnit creates a new instance for each test, so this reset and the initialisation with the
	/// email permission run before every test.
	/// </summary>
	public FacebookTests()
	{
		TestGame.Reset();
		FacebookAccess.Initialize("app", new List<FacebookPermissionType> { FacebookPermissionType.email });
	}

	/// <summary>
	/// Queries permissions straight after logging in, so HasPermission and the related checks
	/// reflect what the server granted or declined.
	/// </summary>
	private void LogIn(List<FacebookPermissionType> permissions)
	{
		FacebookAccess.LoginWithPermissions(permissions);
		FacebookAccess.QueryPermissions(null);
	}

	/// <summary>
	/// Adds a friend with the game installed and a score to GraphServer.friends. It returns the
	/// JSON object so a test can also use it as a request sender.
	/// </summary>
	private static JObject SeedFriend(string id, string firstName, int score)
	{
		JObject friend = new JObject();
		friend["id"] = id;
		friend["first_name"] = firstName;
		friend["installed"] = true;
		friend["score"] = score;
		GraphServer.friends.Add(friend);
		return friend;
	}

	private void Report(FacebookResponseType responseType)
	{
		outcomes.Add(responseType.ToString());
	}

	[Fact]
	public void InitialisingSetsInitializedAndFiresInitEvent()
	{
		bool fired = false;
		Action onInit = delegate { fired = true; };
		FacebookAccess.initEvent += onInit;
		FacebookAccess.Initialize("app", new List<FacebookPermissionType>());
		FacebookAccess.initEvent -= onInit;

		Assert.True(fired);
		Assert.True(FacebookAccess.isInitialized);
	}

	[Fact]
	public void LoginAsksForTheJoinedScopeAndCachesTheLoginAndPermissions()
	{
		Assert.False(FacebookAccess.HasMinimumPermissions());
		LogIn(new List<FacebookPermissionType> { FacebookPermissionType.email, FacebookPermissionType.publish_actions });

		// Requested permissions are joined with commas in request order to form granted_scopes.
		Assert.Equal("email,publish_actions", FacebookAccess.GetLogin().granted_scopes);
		Assert.True(FacebookAccess.HasPermission(FacebookPermissionType.publish_actions));
		Assert.True(FacebookAccess.HasPermissions(PUBLISH));
		Assert.True(FacebookAccess.HasMinimumPermissions());
		// Ensuring a permission that is already held leaves the login unchanged.
		FacebookAccess.EnsurePermissions(PUBLISH);
		Assert.Equal("email,publish_actions", FacebookAccess.GetLogin().granted_scopes);

		FacebookAccess.Logout();
		Assert.False(FacebookAccess.IsSessionValid());
		Assert.Null(FacebookAccess.GetLogin());
		Assert.False(FacebookAccess.HasPermissions());

		Action<bool> onLogin = success => outcomes.Add("login " + success);
		FacebookAccess.loginEvent += onLogin;
		// With the next login cancelled, Login fires loginEvent with false and no login is cached.
		SocialSdk.cancelNextLogin = true;
		FacebookAccess.Login();
		FacebookAccess.loginEvent -= onLogin;
		Assert.Equal(new List<string> { "login False" }, outcomes);
		Assert.Null(FacebookAccess.GetLogin());
	}

	[Fact]
	public void TheArrayLoginPutsEmailFirstOnlyWhenItIsMissing()
	{
		// With only publish_actions in the array, email is put in front. When email is already
		// present, as in the second call, the given order is kept.
		FacebookAccess.LoginWithPermissions(PUBLISH.ToArray());
		Assert.Equal("email,publish_actions", FacebookAccess.GetLogin().granted_scopes);

		GraphServer.Reset();
		FacebookAccess.LoginWithPermissions(new FacebookPermissionType[] { FacebookPermissionType.publish_actions, FacebookPermissionType.email });
		Assert.Equal("publish_actions,email", FacebookAccess.GetLogin().granted_scopes);
	}

	[Fact]
	public void ProfileIsCachedInMemoryAndThenInStorage()
	{
		LogIn(PUBLISH);
		FacebookAccess.QueryBasicInfo(Report);
		Assert.Equal("SUCCESS", outcomes[0]);
		Assert.Equal("Sam", FacebookAccess.GetUser().first_name);
		Assert.Equal(21, FacebookAccess.GetUser().age_range["min"]);

		// A new FacebookCache reads the profile from PlayerPrefs and returns a fresh object on
		// each GetUser. After SetUser it returns that same object even once PlayerPrefs is
		// cleared, while another new cache finds nothing.
		FacebookCache cache = new FacebookCache();
		FacebookUserNode stored = cache.GetUser();
		Assert.Equal("Sam", stored.first_name);
		Assert.NotSame(stored, cache.GetUser());
		cache.SetUser(stored);
		PlayerPrefs.DeleteAll();
		Assert.Same(stored, cache.GetUser());
		Assert.Null(new FacebookCache().GetUser());
	}

	[Fact]
	public void FriendsAndScoresComeFromTheGraphAndPostsAddToIt()
	{
		// The friend is seeded with 300 before login and the player posts 120, so GetScores is
		// expected to list the friend first, then the player.
		SeedFriend("2000", "Ana", 300);
		LogIn(PUBLISH);
		FacebookAccess.GetFriends(delegate(FacebookResponseType type, FacebookFriendsNode friends)
		{
			outcomes.Add(type + " " + friends.data[0].first_name + " " + friends.data.Count);
		});
		FacebookAccess.PostScore(120, delegate(bool success, FacebookResponseType type) { outcomes.Add("score " + success); });
		FacebookAccess.GetScores(delegate(FacebookResponseType type, FacebookScoresNode scores)
		{
			foreach (FacebookScoreNode score in scores.data)
			{
				outcomes.Add(score.user.first_name + " " + score.score);
			}
		});
		Action<FacebookResponseType, string> posted = delegate(FacebookResponseType type, string tag) { outcomes.Add(type + " " + tag); };
		FacebookAccess.PostAchievement("https://game.example/a1", posted, "tag");

		// The expected list also fixes the callback order: friends, score post, scores, then the
		// achievement post handing its tag back.
		Assert.Equal(new List<string> { "SUCCESS Ana 1", "score True", "Ana 300", "Sam 120", "SUCCESS tag" }, outcomes);
	}

	[Fact]
	public void RequestsGoToTheirRecipientsAndOnlyThoseToMeAreListedAndDeleted()
	{
		JObject friend = SeedFriend("2000", "Ana", 0);
		LogIn(PUBLISH);
		Action<bool> sent = delegate(bool success) { outcomes.Add("sent " + success); };
		// A dialog with an explicit recipient and one with null recipients both report true, while
		// the dialog cancelled through SocialSdk reports false.
		FacebookAccess.ShowRequestDialog("Race me", new List<string> { "2000" }, "Come", null, "d1", sent);
		FacebookAccess.ShowRequestDialog("Race me", null, "Come", null, "d2", sent);
		SocialSdk.cancelNextRequestDialog = true;
		FacebookAccess.ShowRequestDialog("Race me", null, "Come", null, "d3", sent);
		// These two requests come from the seeded friend addressed to 1000. GetRequests is
		// expected to list only d4 and d5, not d1 to d3.
		GraphServer.AddRequest(friend, new string[] { "1000" }, "Come", "d4");
		GraphServer.AddRequest(friend, new string[] { "1000" }, "Come", "d5");

		List<string> ids = new List<string>();
		Action<FacebookResponseType, FacebookRequestsNode> list;
		list = delegate(FacebookResponseType type, FacebookRequestsNode requests)
		{
			foreach (FacebookRequestNode request in requests.data)
			{
				ids.Add(request.id);
				outcomes.Add(request.data + " from " + request.from.first_name);
			}
		};
		FacebookAccess.GetRequests(list);
		// The two listed ids are deleted, one singly and one through the list overload. The second
		// listing adds nothing to outcomes, so both deletions took effect.
		FacebookAccess.DeleteRequest(ids[0]);
		FacebookAccess.DeleteRequests(new List<string> { ids[1] });
		FacebookAccess.GetRequests(list);
		Assert.Equal(new List<string> { "sent True", "sent True", "sent False", "d4 from Ana", "d5 from Ana" }, outcomes);
	}

	[Fact]
	public void ResponseTypeTellsOAuthErrorsFromOtherErrors()
	{
		SocialResult result = new SocialResult();
		// No error gives SUCCESS. Any error gives ERROR unless the body's error.type is
		// OAuthException, which gives OAUTH_ERROR.
		Assert.Equal(FacebookResponseType.SUCCESS, FacebookAccess.GetResponseType(result));
		result.Error = "400";
		Assert.Equal(FacebookResponseType.ERROR, FacebookAccess.GetResponseType(result));
		result.Text = "{\"error\":{\"type\":\"GraphMethodException\"}}";
		Assert.Equal(FacebookResponseType.ERROR, FacebookAccess.GetResponseType(result));
		result.Text = "{\"error\":{\"type\":\"OAuthException\"}}";
		Assert.Equal(FacebookResponseType.OAUTH_ERROR, FacebookAccess.GetResponseType(result));

		// Posting a score with no login reports false with OAUTH_ERROR.
		FacebookAccess.PostScore(5, (success, type) => outcomes.Add(success + " " + type));
		Assert.Equal("False OAUTH_ERROR", outcomes[0]);
	}

	[Fact]
	public void FeedPosterLogsInFirstAndPutsTheFirstNameInItsTexts()
	{
		// PostFeed runs with no session, logs in itself, and puts the user's first name into the
		// localised message and link name. The posted fields carry no actions entry.
		FacebookPoster.PostFeed("FEED_MESSAGE", "https://game.example", "FEED_LINK_NAME", null, null, null, "Play", null, Report);

		Assert.Equal(new List<string> { "SUCCESS" }, outcomes);
		Newtonsoft.Json.Linq.JToken fields = GraphServer.posts[0]["fields"];
		Assert.Equal("/me/feed", (string)GraphServer.posts[0]["path"]);
		Assert.Equal("Sam flew a rocket across the ice!", (string)fields["message"]);
		Assert.Equal("Run with Sam", (string)fields["name"]);
		Assert.Null(fields["actions"]);
	}

	[Fact]
	public void ImageAndOpenGraphPostersPostWithTheSessionThere()
	{
		LogIn(PUBLISH);
		FacebookPoster.PostImage(new byte[] { 1, 2 }, "look", Report);
		// Description 95000 posts the "beat" story, with the action at the end of the path and a
		// friend URL. "jump" reports DIDNT_SEND instead.
		FacebookOpenGraphDescription stories = TestGame.Find<FacebookOpenGraphDescription>(95000);
		stories.Post("beat", Report);
		stories.Post("jump", Report);

		Assert.Equal(new List<string> { "SUCCESS", "SUCCESS", "DIDNT_SEND" }, outcomes);
		Assert.Equal("AQI=", (string)GraphServer.posts[0]["fields"]["source"]);
		Assert.EndsWith(":beat", (string)GraphServer.posts[1]["path"]);
		Assert.Equal("https://game.example/og/friend", (string)GraphServer.posts[1]["fields"]["friend"]);
	}

	[Fact]
	public void PostWithoutPublishActionsIsRefusedAndAFailedLoginIsReported()
	{
		// With publish_actions declined on the server, the permission query reports it missing
		// after login.
		GraphServer.declinedPermissions.Add("publish_actions");
		LogIn(PUBLISH);
		Assert.False(FacebookAccess.HasPermission(FacebookPermissionType.publish_actions));

		// Posting without publish_actions reports OAUTH_ERROR and ends the session. The next post
		// tries to log in again, and a cancelled login reports ERROR.
		FacebookPoster.PostImage(null, "look", Report);
		Assert.Equal(new List<string> { "OAUTH_ERROR" }, outcomes);
		Assert.False(FacebookAccess.IsSessionValid());

		SocialSdk.cancelNextLogin = true;
		FacebookPoster.PostImage(null, "look", Report);
		Assert.Equal(new List<string> { "OAUTH_ERROR", "ERROR" }, outcomes);
	}

	[Fact]
	public void PosterLogsOutAndRetriesOnceAfterAnOAuthError()
	{
		LogIn(PUBLISH);
		// One OAuth error is answered first; the poster recovers with a single retry, ending with
		// one SUCCESS and exactly one stored post.
		GraphServer.oauthErrorsToAnswer = 1;
		FacebookPoster.PostImage(null, "first", Report);
		Assert.Equal(new List<string> { "SUCCESS" }, outcomes);
		Assert.Single(GraphServer.posts);
	}
}
