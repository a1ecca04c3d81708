using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

/// <summary>
/// Starts the game and owns the player's save: the items in stock, power-ups and stat upgrades,
/// whose stack count is their level. The save is kept in the snapshot storage over the local files,
/// and is loaded again when the cloud copy restores it.
/// </summary>
public class MainController : MonoBehaviour
{
	private const string SAVE_FILE_NAME = "save.dat";
	private const string FACEBOOK_APPLICATION_ID = "YOUR_FACEBOOK_APP_ID";
	
	private static readonly List<FacebookPermissionType> FACEBOOK_MINIMUM_PERMISSIONS = new List<FacebookPermissionType> { FacebookPermissionType.email };
	
	public static MainController instance;
	
	public bool isPaused;
	public List<Item.BaseItem> items = new List<Item.BaseItem>();
	public CloudDataStorage dataStorage;
	
	void Awake()
	{
		instance = this;
		
		DescriptionDatabase.Load();
		
		dataStorage = new GooglePlaySnapshotDataStorage(new LocalDataStorage());
		GooglePlayGameServicesAccess.Authenticate();
		dataStorage.PullFromCloud();
		LoadSave();
		dataStorage.fileRestoredEvent += delegate(string name) { LoadSave(); };
		
		FacebookAccess.Initialize(FACEBOOK_APPLICATION_ID, FACEBOOK_MINIMUM_PERMISSIONS, this);
	}
	
	void OnApplicationPause(bool paused)
	{
		isPaused = paused;
	}
	
	public int GetItemCount(ItemDescription itemDescription)
	{
		foreach (Item.BaseItem item in items)
		{
			if (item.description == itemDescription)
			{
				return item.GetComponent<Item.StackableComponent>().count;
			}
		}
		
		return 0;
	}
	
	/// <summary>
	/// Adds to the item's stack, up to its maximum, and saves.
	/// </summary>
	public void AddItem(ItemDescription itemDescription, int count)
	{
		Item.BaseItem addedItem = items.Find(delegate(Item.BaseItem item) { return item.description == itemDescription; });
		if (addedItem == null)
		{
			addedItem = itemDescription.CreateItem();
			items.Add(addedItem);
		}
		
		Item.StackableComponent stack = addedItem.GetComponent<Item.StackableComponent>();
		stack.count = Math.Min(stack.count + count, stack.description.maxCount);
		
		WriteSave();
	}
	
	/// <summary>
	/// Writes the empty save over the old one, so that the cloud copy does not fill it back in.
	/// </summary>
	public void DeleteSave()
	{
		items.Clear();
		
		WriteSave();
	}
	
	private void LoadSave()
	{
		byte[] bytes = dataStorage.ReadAllBytes(SAVE_FILE_NAME);
		if (bytes == null)
		{
			return;
		}
		
		using (BinaryReader reader = new BinaryReader(new MemoryStream(bytes)))
		{
			int count = reader.ReadInt32();
			for (int i = 0; i < count; i++)
			{
				items.Add(Utils.BinarySaveUtils.ReadItem(reader));
			}
		}
	}
	
	private void WriteSave()
	{
		using (MemoryStream stream = new MemoryStream())
		{
			BinaryWriter writer = new BinaryWriter(stream);
			writer.Write(items.Count);
			foreach (Item.BaseItem item in items)
			{
				Utils.BinarySaveUtils.WriteItem(item, writer);
			}
			
			dataStorage.WriteAllBytes(SAVE_FILE_NAME, stream.ToArray());
		}
	}
}
