using System.IO;

namespace Item
{
	/// <summary>
	/// The saved state of one part of an item.
	/// </summary>
	public abstract class ItemComponent
	{
		public abstract void WriteSaveData(BinaryWriter writer);
		
		public abstract void ReadSaveData(BinaryReader reader);
	}
}
