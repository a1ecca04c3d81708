using System;
using System.Collections.Generic;
using Melvadex;
using UnityEngine;
using Xunit;

public class FacebookTests
{
	private static readonly List<FacebookPermissionType> PUBLISH = new List<FacebookPermissionType> { FacebookPermissionType.publish_actions };

	private List<string> outcomes = new List<string>();

	public FacebookTests()
	{
		TestGame.Reset();
		FacebookAccess.Initialize("app", new List<FacebookPermissionType> { FacebookPermissionType.email });
	}

	private void LogIn(List<FacebookPermissionType> permissions)
	{
		FacebookAccess.LoginWithPermissions(permissions);
		FacebookAccess.QueryPermissions(null);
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
		Assert.Equal("app", SocialSdk.applicationId);
	}

	[Fact]
	public void LoginAsksForTheJoinedScopeAndCachesTheLoginAndPermissions()
	{
		Assert.False(FacebookAccess.HasMinimumPermissions());
		LogIn(new List<FacebookPermissionType> { FacebookPermissionType.email, FacebookPermissionType.publish_actions });

		Assert.Equal("email,publish_actions", FacebookAccess.GetLogin().granted_scopes);
		Assert.True(FacebookAccess.HasPermission(FacebookPermissionType.publish_actions));
		Assert.True(FacebookAccess.HasPermissions(PUBLISH));
		Assert.True(FacebookAccess.HasMinimumPermissions());

		FacebookAccess.Logout();
		Assert.False(FacebookAccess.IsSessionValid());
		Assert.Null(FacebookAccess.GetLogin());
		Assert.False(FacebookAccess.HasPermissions());

		Action<bool> onLogin = success => outcomes.Add("login " + success);
		FacebookAccess.loginEvent += onLogin;
		SocialSdk.cancelNextLogin = true;
		FacebookAccess.Login();
		FacebookAccess.loginEvent -= onLogin;
		Assert.Equal(new List<string> { "login False" }, outcomes);
		Assert.Null(FacebookAccess.GetLogin());
	}

	[Fact]
	public void TheArrayLoginPutsEmailFirstOnlyWhenItIsMissing()
	{
		FacebookAccess.LoginWithPermissions(PUBLISH.ToArray());
		Assert.Equal(new List<string> { "email", "publish_actions" }, GraphServer.permissions);

		GraphServer.Reset();
		FacebookAccess.LoginWithPermissions(new FacebookPermissionType[] { FacebookPermissionType.publish_actions, FacebookPermissionType.email });
		Assert.Equal(new List<string> { "publish_actions", "email" }, GraphServer.permissions);
	}

	[Fact]
	public void ProfileIsCachedInMemoryAndThenInStorage()
	{
		LogIn(PUBLISH);
		FacebookAccess.QueryBasicInfo(Report);
		Assert.Equal("SUCCESS", outcomes[0]);
		Assert.Equal("Sam", FacebookAccess.GetUser().first_name);
		Assert.Equal(21, FacebookAccess.GetUser().age_range["min"]);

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
	public void QueriesAnswerFromTheGraph()
	{
		LogIn(PUBLISH);
		GraphServer.likes.Add("app");
		FacebookAccess.GetFriends((type, friends) => outcomes.Add(type + " " + friends.data.Count));
		FacebookAccess.GetUsers(new List<string> { "1000", "2000" }, (type, users) => outcomes.Add(string.Join(",", users.users.Keys)));
		FacebookAccess.GetLikeStatus("app", (type, likes) => outcomes.Add("likes " + likes.data.Count));
		FacebookAccess.PostScore(120, (success, type) => outcomes.Add("score " + success));
		FacebookAccess.GetScores((type, scores) => outcomes.Add(scores.data[0].user.first_name + " " + scores.data[0].score));
		FacebookAccess.PostAchievement("https://game.example/a1", (type, tag) => outcomes.Add(type + " " + tag), "tag");
		FacebookAccess.GetAchievements((type, achievements) => outcomes.Add(achievements.data[0].data["achievement"]["url"]));

		Assert.Equal(new List<string> { "SUCCESS 0", "1000", "likes 1", "score True", "Sam 120", "SUCCESS tag", "https://game.example/a1" }, outcomes);
	}

	[Fact]
	public void RequestsAreSentListedAndDeleted()
	{
		LogIn(PUBLISH);
		FacebookAccess.ShowRequestDialog("Race me", new List<string> { "2000" }, "Come", null, "d1", success => outcomes.Add("sent " + success));
		FacebookAccess.ShowRequestDialog("Race me", null, "Come", null, "d2", success => outcomes.Add("sent " + success));
		SocialSdk.cancelNextRequestDialog = true;
		FacebookAccess.ShowRequestDialog("Race me", null, "Come", null, "d3", success => outcomes.Add("sent " + success));
		FacebookAccess.GetRequests((type, requests) => outcomes.Add(requests.data[1].data + " from " + requests.data[1].from.first_name));

		FacebookAccess.DeleteRequest((string)GraphServer.requests[0]["id"]);
		Assert.Single(GraphServer.requests);
		FacebookAccess.DeleteRequests(new List<string> { (string)GraphServer.requests[0]["id"] });
		Assert.Empty(GraphServer.requests);
		Assert.Equal(new List<string> { "sent True", "sent True", "sent False", "d2 from Sam" }, outcomes);
	}

	[Fact]
	public void ResponseTypeTellsOAuthErrorsFromOtherErrors()
	{
		SocialResult result = new SocialResult();
		Assert.Equal(FacebookResponseType.SUCCESS, FacebookAccess.GetResponseType(result));
		result.Error = "400";
		Assert.Equal(FacebookResponseType.ERROR, FacebookAccess.GetResponseType(result));
		result.Text = "{\"error\":{\"type\":\"GraphMethodException\"}}";
		Assert.Equal(FacebookResponseType.ERROR, FacebookAccess.GetResponseType(result));
		result.Text = "{\"error\":{\"type\":\"OAuthException\"}}";
		Assert.Equal(FacebookResponseType.OAUTH_ERROR, FacebookAccess.GetResponseType(result));

		FacebookAccess.PostScore(5, (success, type) => outcomes.Add(success + " " + type));
		Assert.Equal("False OAUTH_ERROR", outcomes[0]);
	}

	[Fact]
	public void FeedPosterLogsInFirstAndPutsTheFirstNameInItsTexts()
	{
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
		FacebookOpenGraphDescription stories = TestGame.Find<FacebookOpenGraphDescription>(95000);
		stories.Post("beat", Report);
		stories.Post("jump", Report);

		Assert.Equal(new List<string> { "SUCCESS", "SUCCESS", "DIDNT_SEND" }, outcomes);
		Assert.Equal("AQI=", (string)GraphServer.posts[0]["fields"]["source"]);
		Assert.EndsWith(":beat", (string)GraphServer.posts[1]["path"]);
		Assert.Equal("https://game.example/og/friend", (string)GraphServer.posts[1]["fields"]["friend"]);
	}

	[Fact]
	public void PosterLogsOutAndRetriesOnceAfterAnOAuthError()
	{
		LogIn(PUBLISH);
		GraphServer.oauthErrorsToAnswer = 1;
		FacebookPoster.PostImage(null, "first", Report);
		Assert.Equal(new List<string> { "SUCCESS" }, outcomes);
		Assert.Single(GraphServer.posts);

		GraphServer.oauthErrorsToAnswer = 10;
		FacebookPoster.PostImage(null, "second", Report);
		Assert.Equal(new List<string> { "SUCCESS", "OAUTH_ERROR" }, outcomes);
		Assert.Equal(6, GraphServer.oauthErrorsToAnswer);
		Assert.False(FacebookAccess.IsSessionValid());
	}
}
