/// <summary>
/// Makes an item countable, up to maxCount.
/// </summary>
public class StackableDescription : ItemComponentDescription
{
	public int maxCount;
	
	public override Item.ItemComponent CreateComponent()
	{
		return new Item.StackableComponent(this);
	}
}
