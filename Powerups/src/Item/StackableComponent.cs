using System.IO;

namespace Item
{
	/// <summary>
	/// How many of an item the player holds.
	/// </summary>
	public class StackableComponent : ItemComponent
	{
		public StackableDescription description;
		public int count;
		
		public StackableComponent(StackableDescription description)
		{
			this.description = description;
		}
		
		public override void WriteSaveData(BinaryWriter writer)
		{
			writer.Write(count);
		}
		
		public override void ReadSaveData(BinaryReader reader)
		{
			count = reader.ReadInt32();
		}
	}
}
