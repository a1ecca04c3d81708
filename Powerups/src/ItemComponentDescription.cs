/// <summary>
/// Describes one part of an item; CreateComponent makes the part's state for a new item.
/// </summary>
public abstract class ItemComponentDescription : Description
{
	public abstract Item.ItemComponent CreateComponent();
}
