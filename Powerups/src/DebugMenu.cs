/*
 * Builds the debug menu grid from every DebugEntryDescription in the description database,
 * choosing a row prefab by the kind of debug behaviour. Enabling rebuilds the rows and disabling
 * removes them, so each opening reflects the current descriptions.
 */
using UnityEngine;
using System.Collections.Generic;

public class DebugMenu : MenuElement
{
	public GameObject debugEntryPrefab;
	public GameObject debugValueEntryPrefab;
	public GameObject debugTextEntryPrefab;
	public UIGrid grid;

	void Awake()
	{
		UnityEngine.Object.Destroy(this.gameObject);
	}
	
	void OnEnable()
	{		
		RefreshEntries();		
	}

	void OnDisable()
	{
		RemoveAllEntries();
	}

	void RemoveAllEntries()
	{
		Utils.GameObjectUtils.DestroyAllChildrenImmediate(grid.transform);
	}

	public void RefreshEntries()
	{
		// Clears the old rows first, so repeated refreshes do not stack duplicates.
		RemoveAllEntries();

		List<DebugEntryDescription> descriptions = DescriptionDatabase.FindDescriptions<DebugEntryDescription>();
		foreach(DebugEntryDescription description in descriptions)
		{
			GameObject instance;

			// Value and text behaviours get their own prefabs; anything else, such as an action,
			// uses the plain entry prefab.
			if(description.debug is DebugValueDescription)
			{
				instance = Utils.GameObjectUtils.InstantiateGameObject(debugValueEntryPrefab, grid.transform);
			}
			else if(description.debug is DebugTextDescription)
			{
				instance = Utils.GameObjectUtils.InstantiateGameObject(debugTextEntryPrefab, grid.transform);
			}
			else
			{
				instance = Utils.GameObjectUtils.InstantiateGameObject(debugEntryPrefab, grid.transform);
			}

			// Each prefab must carry a DebugEntry component, or this lookup yields null.
			DebugEntry entry = instance.GetComponent<DebugEntry>();
			entry.SetDebugEntryDescription(description);
		}

		grid.Reposition();
	}
}
