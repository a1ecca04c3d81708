/*
 * Cloud storage variant that reports no cloud, signals failure as soon as a pull is requested, and
 * neither reads nor pushes any data.
 */
using UnityEngine;
using Prime31;

public class GooglePlayCloudDataStorage : CloudDataStorage
{
	private const int CLOUD_DATA_KEY = 0;

	private const string STATUS_STATE_KEY_NOT_FOUND = "2002";

	private bool pulledFromCloud;

	public GooglePlayCloudDataStorage(DataStorage localDataStorage) : base(localDataStorage)
	{
	}

	public override bool IsCloudAvailable()
	{
		return false;
	}

	public override void PullFromCloud()
	{
		OnCloudDataFailed();
	}

	protected override void ReadCloudData()
	{
	}

	protected override void PushToCloud(byte[] bytes)
	{
	}
}
