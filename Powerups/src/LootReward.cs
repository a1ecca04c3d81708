/// <summary>
/// One reward of a loot.
/// </summary>
public abstract class LootReward
{
}
