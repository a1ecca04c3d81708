using UnityEngine;

/// <summary>
/// Keeps the game's files in the local storage handed to it and pushes each file written to the
/// cloud, with this device's key and the game's version. When the cloud copy is ready, it fills a
/// missing local file from it.
/// </summary>
public abstract class CloudDataStorage : DataStorage
{
	protected CloudData savedDataCloud;
	
	private DataStorage localDataStorage;
	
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
	/// True when another device wrote the cloud copy and it differs from the local file.
	/// </summary>
	protected bool IsInConflict()
	{
		if (savedDataCloud == null || savedDataCloud.data == null || savedDataCloud.deviceKey == GetDeviceKey())
		{
			return false;
		}
		
		byte[] localData = localDataStorage.ReadAllBytes(savedDataCloud.name);
		
		return localData == null || !System.Linq.Enumerable.SequenceEqual(localData, savedDataCloud.data);
	}
	
	protected void OnCloudDataReady()
	{
		ReadCloudData();
		
		if (savedDataCloud.data != null && localDataStorage.ReadAllBytes(savedDataCloud.name) == null)
		{
			localDataStorage.WriteAllBytes(savedDataCloud.name, savedDataCloud.data);
		}
	}
	
	/// <summary>
	/// The local files stay as they are.
	/// </summary>
	protected void OnCloudDataFailed()
	{
	}
}
