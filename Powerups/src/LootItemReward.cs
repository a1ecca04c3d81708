/// <summary>
/// A reward that is an item.
/// </summary>
public class LootItemReward : LootReward
{
	public ItemDescription itemDescription;
	
	public LootItemReward(ItemDescription itemDescription)
	{
		this.itemDescription = itemDescription;
	}
}
