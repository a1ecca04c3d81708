using System;
using System.IO;
using Melvadex;
using Prime31;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts each test on an empty engine, a fresh save folder and fresh stand-ins, and builds the
/// game's scene as the example does.
/// </summary>
public static class TestGame
{
	public static void Reset()
	{
		Engine.Reset();
		PlayerPrefs.DeleteAll();
		Application.persistentDataPath = Path.Combine(Path.GetTempPath(), "PowerupsTests", Guid.NewGuid().ToString("N"));
		PlayGameServices.signOut();
		PlayGameServices.snapshots.Clear();
		GooglePlayGameServicesAccess.authenticating = false;
		GraphServer.Reset();
		FacebookAccess.Logout();
		WWW.responders.Clear();
		DebugUtils.RestoreChannels();
		Utils.LocalizationUtils.SetCurrentLanguage("en");
		DescriptionDatabase.Load();
	}

	public static GameScene NewScene()
	{
		Reset();
		return GameScene.Build();
	}

	public static void RunFrames(int count, float deltaTime = 0.25f)
	{
		for (int i = 0; i < count; i++)
		{
			Engine.RunFrame(deltaTime);
		}
	}

	public static T Find<T>(int id) where T : Description
	{
		return DescriptionDatabase.FindDescription<T>(id);
	}
}
