/*
 * Stores save data in a Google Play Games saved-game snapshot through the plugin's static calls
 * and events. A pull starts loading at once when signed in, waits for an authentication already in
 * progress, and fails otherwise. Each request subscribes its success and failure handlers
 * beforehand, and whichever fires removes both. A successful load keeps the snapshot and signals
 * the base class, after which ReadCloudData decodes it; pushes are allowed only after that.
 */
using UnityEngine;
using Prime31;

public class GooglePlaySnapshotDataStorage : CloudDataStorage
{
	private const string SNAPSHOT_NAME = "data";

	private const string SNAPSHOT_DESCRIPTION = "Game Save";

	private GPGSnapshot snapshot;

	/// <summary>
	/// Set only by a successful snapshot load; it gates every push.
	/// </summary>
	private bool pulledFromCloud = false;

	public GooglePlaySnapshotDataStorage(DataStorage localDataStorage) : base(localDataStorage)
	{
	}

	public override bool IsCloudAvailable()
	{
		return true;
	}

	public override void PullFromCloud()
	{
		if (PlayGameServices.isSignedIn())
		{
			// Already signed in. Start loading data right away
			StartLoadingCloudData();
		}
		else if (GooglePlayGameServicesAccess.authenticating)
		{
			// Not signed in. Currently authenticating. Add event listeners to call again after signed in
			GPGManager.authenticationSucceededEvent += OnAuthenticationSucceededEvent;
			
			GPGManager.authenticationFailedEvent += OnAuthenticationFailedEvent;
		}
		else
		{
			// Not signed in. Not currently authenticating. No other choices except to fail
			OnCloudDataFailed();
		}
	}

	private void StartLoadingCloudData()
	{
		// Handlers are attached before the load call so that its result event is caught.
		GPGManager.loadSnapshotSucceededEvent += OnLoadSnapshotSucceededEvent;
		GPGManager.loadSnapshotFailedEvent += OnLoadSnapshotFailedEvent;

		PlayGameServices.loadSnapshot(SNAPSHOT_NAME);
	}

	private void OnAuthenticationSucceededEvent(string param)
	{
		GPGManager.authenticationSucceededEvent -= OnAuthenticationSucceededEvent;
		GPGManager.authenticationFailedEvent -= OnAuthenticationFailedEvent;

		StartLoadingCloudData();
	}

	private void OnAuthenticationFailedEvent(string message)
	{
		GPGManager.authenticationSucceededEvent -= OnAuthenticationSucceededEvent;
		GPGManager.authenticationFailedEvent -= OnAuthenticationFailedEvent;

		OnCloudDataFailed();
	}

	private void OnLoadSnapshotSucceededEvent(GPGSnapshot snapshot)
	{
		this.snapshot = snapshot;

		GPGManager.loadSnapshotSucceededEvent -= OnLoadSnapshotSucceededEvent;
		GPGManager.loadSnapshotFailedEvent -= OnLoadSnapshotFailedEvent;

		// The flag is set before OnCloudDataReady, so any push made during that notification is
		// allowed through.
		pulledFromCloud = true;
		OnCloudDataReady();
	}

	private void OnLoadSnapshotFailedEvent(string error)
	{
		GPGManager.loadSnapshotSucceededEvent -= OnLoadSnapshotSucceededEvent;
		GPGManager.loadSnapshotFailedEvent -= OnLoadSnapshotFailedEvent;

		OnCloudDataFailed();
	}

	protected override void ReadCloudData()
	{
		// Starts from a fresh CloudData, so a missing, empty or data-less snapshot leaves the
		// default contents.
		savedDataCloud = new CloudData(GetDeviceKey(), GameVersion.APP_VERSION);
		
		try 
		{
			if (snapshot != null)
			{
				if (snapshot.hasDataAvailable)
				{
					byte[] bytes = snapshot.snapshotData;
					int length = bytes.Length;
					if(length > 0)
					{
						// decompress
						bytes = Utils.BinarySaveUtils.DecompressBytes(bytes);
						// read
						savedDataCloud.ReadData(bytes);					
					}
				}
			}
		} 
		catch 
		{
			
			// A decompression or read failure may leave partial contents, so the data is replaced
			// with a fresh instance.
			savedDataCloud = new CloudData(GetDeviceKey(), GameVersion.APP_VERSION);
		}

		// Dropping the snapshot means a later read without a new load yields fresh default data.
		snapshot = null;
	}

	protected override void PushToCloud(byte[] bytes)
	{
		// Saving only happens after pulling
		if (!pulledFromCloud)
			return;

		// Do not save to cloud if the local and cloud data show a conflict
		if (IsInConflict())
			return;

		if (PlayGameServices.isSignedIn())
		{
			// When signed out or paused, the save is skipped silently and nothing here retries it.
			if (MainController.instance.isPaused)
				return;
			
			// Compressed to match the decompression done in ReadCloudData.
			bytes = Utils.BinarySaveUtils.CompressBytes(bytes);
			GPGManager.saveSnapshotSucceededEvent += OnSaveSnapshotSucceededEvent;

			GPGManager.saveSnapshotFailedEvent += OnSaveSnapshotFailedEvent;
				
			// Conflicting snapshots are resolved by keeping the most recently modified one.
			PlayGameServices.saveSnapshot(SNAPSHOT_NAME, true, bytes, SNAPSHOT_DESCRIPTION, GPGSnapshotConflictPolicy.MOST_RECENTLY_MODIFIED);
		}
	}

	/// <summary>
	/// Save results only detach both handlers; success and failure are not otherwise acted on.
	/// </summary>
	private void OnSaveSnapshotSucceededEvent()
	{
		GPGManager.saveSnapshotSucceededEvent -= OnSaveSnapshotSucceededEvent;

		GPGManager.saveSnapshotFailedEvent -= OnSaveSnapshotFailedEvent;
	}

	private void OnSaveSnapshotFailedEvent(string error)
	{
		GPGManager.saveSnapshotSucceededEvent -= OnSaveSnapshotSucceededEvent;

		GPGManager.saveSnapshotFailedEvent -= OnSaveSnapshotFailedEvent;
	}
}
