/*
 * Builds items from XML-described parts. Subclasses register component descriptions under chosen
 * keys, and InitializeFromXml adds one for each child element that resolves to a component
 * description. CreateItem then asks each description for its component state and stores it on the
 * new item under the same key.
 */
using System.Collections.Generic;
using System.Xml.Linq;
using UnityEngine;

/// <summary>
/// Describes something the player can own. Its item component descriptions are keyed by an int:
/// those its class adds, and one for each child element that names one, keyed by the child's id.
/// </summary>
public class ItemDescription : Description
{
	private Dictionary<int, ItemComponentDescription> itemComponentDescriptions = new Dictionary<int, ItemComponentDescription>();
	
	protected T AddItemComponentDescription<T>(int key) where T : ItemComponentDescription, new()
	{
		T itemComponentDescription = new T();
		// The indexer replaces any description already under this key.
		itemComponentDescriptions[key] = itemComponentDescription;
		
		return itemComponentDescription;
	}
	
	public T GetItemComponentDescription<T>() where T : ItemComponentDescription
	{
		// With several of type T, dictionary enumeration order decides which is returned; none
		// gives null.
		foreach (ItemComponentDescription itemComponentDescription in itemComponentDescriptions.Values)
		{
			if (itemComponentDescription is T)
			{
				return (T)itemComponentDescription;
			}
		}
		
		return null;
	}
	
	public override void InitializeFromXml(XElement element)
	{
		base.InitializeFromXml(element);
		
		foreach (XElement childElement in element.Elements())
		{
			// The as cast yields null for names that are not component descriptions, so those
			// children are skipped.
			ItemComponentDescription itemComponentDescription = DescriptionDatabase.CreateInstance(childElement.Name.LocalName + "Description") as ItemComponentDescription;
			if (itemComponentDescription != null)
			{
				itemComponentDescription.InitializeFromXml(childElement);
				// A repeated id overwrites the earlier entry, including one added by the class.
				itemComponentDescriptions[itemComponentDescription.id] = itemComponentDescription;
			}
		}
	}
	
	public virtual GameObject CreateIcon(Transform attachToParent)
	{
		return null;
	}
	
	public Item.BaseItem CreateItem()
	{
		Item.BaseItem item = new Item.BaseItem(this);
		
		foreach (KeyValuePair<int, ItemComponentDescription> pair in itemComponentDescriptions)
		{
			Item.ItemComponent component = pair.Value.CreateComponent();
			// A description that returns no component leaves its key absent from the item.
			if (component != null)
			{
				item.components[pair.Key] = component;
			}
		}
		
		return item;
	}
}
