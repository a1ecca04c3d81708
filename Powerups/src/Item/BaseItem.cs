/*
 * Keeps an item's components keyed by int in a sorted dictionary. Writing and reading therefore
 * both visit them in ascending key order, so loading needs the same components already present,
 * each reading back its own bytes in turn.
 */
using System.Collections.Generic;
using System.IO;

namespace Item
{
	/// <summary>
	/// One owned item: its description and its components' state, saved in key order.
	/// </summary>
	public class BaseItem
	{
		public ItemDescription description;
		public SortedDictionary<int, ItemComponent> components = new SortedDictionary<int, ItemComponent>();
		
		public BaseItem(ItemDescription description)
		{
			this.description = description;
		}
		
		public T GetComponent<T>() where T : ItemComponent
		{
			// Returns the first match in key order, including subclasses of T, or null when there
			// is none.
			foreach (ItemComponent component in components.Values)
			{
				if (component is T)
				{
					return (T)component;
				}
			}
			
			return null;
		}
		
		public void WriteSaveData(BinaryWriter writer)
		{
			foreach (ItemComponent component in components.Values)
			{
				component.WriteSaveData(writer);
			}
		}
		
		public void ReadSaveData(BinaryReader reader)
		{
			foreach (ItemComponent component in components.Values)
			{
				component.ReadSaveData(reader);
			}
		}
	}
}
