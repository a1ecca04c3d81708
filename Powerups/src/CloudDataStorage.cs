using System;
using EventExtension;
using UnityEngine;

/// <summary>
/// Keeps the game's files in the local storage handed to it and pushes each file written to the
/// cloud, with this device's key and the game's version. When the cloud copy is ready, it fills a
/// missing local file from it and fires fileRestoredEvent with the file's name.
/// </summary>
public abstract class CloudDataStorage : DataStorage
{
	public event Action<string> fileRestoredEvent;
	
	protected CloudData savedDataCloud;
	
	private DataStorage localDataStorage;
	private bool inConflict;
	
	public CloudDataStorage(DataStorage localDataStorage)
	{
		this.localDataStorage = localDataStorage;
	}
	
	public abstract bool IsCloudAvailable();
	
	public abstract void PullFromCloud();
	
	protected abstract void ReadCloudData();
	
	protected abstract void PushToCloud(byte[] bytes);
	
	public override void WriteAllBytes(string name, byte[] bytes)
	{
		localDataStorage.WriteAllBytes(name, bytes);
		
		CloudData cloudData = new CloudData(GetDeviceKey(), GameVersion.APP_VERSION);
		cloudData.name = name;
		cloudData.data = bytes;
		PushToCloud(cloudData.WriteData());
	}
	
	public override void WriteAllLines(string name, string[] lines)
	{
		localDataStorage.WriteAllLines(name, lines);
	}
	
	public override string[] ReadAllLines(string name)
	{
		return localDataStorage.ReadAllLines(name);
	}
	
	public override byte[] ReadAllBytes(string name)
	{
		return localDataStorage.ReadAllBytes(name);
	}
	
	public override void Delete(string name)
	{
		localDataStorage.Delete(name);
	}
	
	protected string GetDeviceKey()
	{
		return SystemInfo.deviceUniqueIdentifier;
	}
	
	/// <summary>
	/// True when, at the last pull, the cloud copy came from another device and differed from the
	/// local file.
	/// </summary>
	protected bool IsInConflict()
	{
		return inConflict;
	}
	
	/// <summary>
	/// A local file that is missing is filled from the cloud copy.
	/// </summary>
	protected void OnCloudDataReady()
	{
		ReadCloudData();
		
		inConflict = false;
		if (savedDataCloud.data != null)
		{
			byte[] localData = localDataStorage.ReadAllBytes(savedDataCloud.name);
			if (localData == null)
			{
				localDataStorage.WriteAllBytes(savedDataCloud.name, savedDataCloud.data);
				fileRestoredEvent.Fire(savedDataCloud.name);
			}
			else
			{
				inConflict = savedDataCloud.deviceKey != GetDeviceKey() && !System.Linq.Enumerable.SequenceEqual(localData, savedDataCloud.data);
			}
		}
	}
	
	/// <summary>
	/// The local files stay as they are.
	/// </summary>
	protected void OnCloudDataFailed()
	{
	}
}
