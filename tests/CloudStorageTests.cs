/*
 * Tests the snapshot storage that sits in front of a local storage: when a pull fills local saves
 * from the PlayGameServices cloud, when a write is pushed, a storage whose cloud is unavailable,
 * and saves across restarts. The cloud blob lives under the key "data" as compressed CloudData,
 * which PutInCloud builds and ReadCloud reads back. By the end of setup a sign-in is already under
 * way, and it completes on the next frame.
 */
using System.IO;
using Prime31;
using UnityEngine;
using Xunit;

public class CloudStorageTests
{
	private GooglePlaySnapshotDataStorage storage;
	private LocalDataStorage local = new LocalDataStorage();

	public CloudStorageTests()
	{
		TestGame.Reset();
		new GameObject("MainController").AddComponent<MainController>();
		PlayGameServices.snapshots.Clear();
		storage = new GooglePlaySnapshotDataStorage(local);
	}

	private static void PutInCloud(string deviceKey, byte[] data)
	{
		CloudData cloudData = new CloudData(deviceKey, GameVersion.APP_VERSION);
		cloudData.name = "save";
		cloudData.data = data;
		PlayGameServices.snapshots["data"] = Utils.BinarySaveUtils.CompressBytes(cloudData.WriteData());
	}

	private static CloudData ReadCloud()
	{
		// Key and version start null; ReadData fills them in from the blob.
		CloudData cloudData = new CloudData(null, null);
		cloudData.ReadData(Utils.BinarySaveUtils.DecompressBytes(PlayGameServices.snapshots["data"]));
		return cloudData;
	}

	[Fact]
	public void PullWhileSigningInWaitsForTheSignInThenFillsTheMissingSave()
	{
		PutInCloud("other device", new byte[] { 7 });
		Assert.True(GooglePlayGameServicesAccess.authenticating);
		storage.PullFromCloud();
		// The pull waits for the sign-in, so nothing is local yet; one frame later the other
		// device's save fills the missing local one.
		Assert.Null(storage.ReadAllBytes("save"));

		TestGame.RunFrames(1);
		Assert.False(GooglePlayGameServicesAccess.authenticating);
		Assert.Equal(new byte[] { 7 }, storage.ReadAllBytes("save"));

		// A write now reaches the cloud at once, tagged with this device's key and the app
		// version.
		storage.WriteAllBytes("save", new byte[] { 8 });
		CloudData pushed = ReadCloud();
		Assert.Equal(SystemInfo.deviceUniqueIdentifier, pushed.deviceKey);
		Assert.Equal(GameVersion.APP_VERSION, pushed.appVersion);
		Assert.Equal(new byte[] { 8 }, pushed.data);
	}

	[Fact]
	public void PullWhenSignedOutOrWhenTheSignInFailsPushesNothing()
	{
		// Neither the failed sign-in nor a later sign-in without a new pull lets a write be
		// pushed.
		PlayGameServices.failNextSignIn = true;
		storage.PullFromCloud();
		TestGame.RunFrames(1);
		Assert.False(PlayGameServices.isSignedIn());
		PlayGameServices.authenticate();
		TestGame.RunFrames(1);
		storage.WriteAllBytes("save", new byte[] { 1 });
		Assert.Empty(PlayGameServices.snapshots);

		// This pull is made while signed out; signing in afterwards still pushes nothing, while
		// the local storage takes the write.
		TestGame.Reset();
		storage.PullFromCloud();
		PlayGameServices.authenticate();
		TestGame.RunFrames(1);

		storage.WriteAllBytes("save", new byte[] { 1 });
		Assert.Equal(new byte[] { 1 }, local.ReadAllBytes("save"));
		Assert.Empty(PlayGameServices.snapshots);
	}

	[Fact]
	public void PushNeverGoesWhilePausedOrInConflict()
	{
		TestGame.RunFrames(1);
		storage.PullFromCloud();
		MainController.instance.gameObject.SendMessage("OnApplicationPause", true);
		storage.WriteAllBytes("save", new byte[] { 1 });
		Assert.Empty(PlayGameServices.snapshots);

		MainController.instance.gameObject.SendMessage("OnApplicationPause", false);
		// Local holds a save and the cloud holds one from another device, so the pull leaves them
		// in conflict: the write stays local and the cloud keeps 2.
		PutInCloud("other device", new byte[] { 2 });
		storage.PullFromCloud();
		storage.WriteAllBytes("save", new byte[] { 3 });
		Assert.Equal(new byte[] { 2 }, ReadCloud().data);
		Assert.Equal(new byte[] { 3 }, local.ReadAllBytes("save"));
	}

	[Fact]
	public void UnavailableCloudFailsItsPullAndKeepsFilesLocal()
	{
		GooglePlayCloudDataStorage unavailable = new GooglePlayCloudDataStorage(local);
		Assert.False(unavailable.IsCloudAvailable());
		TestGame.RunFrames(1);
		unavailable.PullFromCloud();
		unavailable.WriteAllBytes("save", new byte[] { 4 });
		Assert.Equal(new byte[] { 4 }, unavailable.ReadAllBytes("save"));
		Assert.Empty(PlayGameServices.snapshots);
	}

	private static GameScene Restart()
	{
		// Resets only the engine, so saved files and cloud snapshots remain, as across a relaunch;
		// TestGame.Reset wipes them, which is why the cold-start test puts the snapshot back.
		Engine.Reset();
		return GameScene.Build();
	}

	[Fact]
	public void ResetGameStaysResetAfterARestartThoughTheCloudHeldTheSave()
	{
		ItemDescription rocketUpgrade = TestGame.Find<ItemDescription>(60006);
		TestGame.RunFrames(1);
		MainController.instance.AddItem(rocketUpgrade, 2);
		GameScene scene = Restart();
		Assert.Equal(2, MainController.instance.GetItemCount(rocketUpgrade));

		// Clicking the fourth debug menu entry empties the items, and the restart must not bring
		// back the two held in the cloud.
		scene.debugMenuGrid.transform.GetChild(3).gameObject.SendMessage("OnClick");
		Assert.Empty(MainController.instance.items);
		Restart();
		Assert.Equal(0, MainController.instance.GetItemCount(rocketUpgrade));
	}

	[Fact]
	public void SaveRestoredFromTheCloudAtAColdStartIsLoadedAndKept()
	{
		ItemDescription rocketUpgrade = TestGame.Find<ItemDescription>(60006);
		TestGame.RunFrames(1);
		MainController.instance.AddItem(rocketUpgrade, 2);
		// Adding the item pushed a save; it is captured here and put back after the reset, so the
		// next start finds it only in the cloud.
		byte[] snapshot = PlayGameServices.snapshots["data"];
		TestGame.Reset();
		PlayGameServices.snapshots["data"] = snapshot;

		Restart();
		// The cloud save loads only once the sign-in completes a frame later, and it is still
		// there after the next restart.
		Assert.Equal(0, MainController.instance.GetItemCount(rocketUpgrade));
		TestGame.RunFrames(1);
		Assert.Equal(2, MainController.instance.GetItemCount(rocketUpgrade));
		MainController.instance.AddItem(TestGame.Find<ItemDescription>(60001), 1);
		Restart();
		Assert.Equal(2, MainController.instance.GetItemCount(rocketUpgrade));
	}

	[Fact]
	public void SaveRestoredFromTheCloudWhileSignedInIsLoadedOnce()
	{
		ItemDescription rocketUpgrade = TestGame.Find<ItemDescription>(60006);
		TestGame.RunFrames(1);
		MainController.instance.AddItem(rocketUpgrade, 2);
		// With the local save deleted and the player still signed in, the restart loads the cloud
		// save at once, and the single entry shows it is not added twice.
		File.Delete(Path.Combine(Application.persistentDataPath, "save.dat"));
		Assert.True(PlayGameServices.isSignedIn());

		Restart();
		Assert.Single(MainController.instance.items);
		Assert.Equal(2, MainController.instance.GetItemCount(rocketUpgrade));
	}
}
