using System.Collections.Generic;

/// <summary>
/// What a mystery box gives.
/// </summary>
public class Loot
{
	public List<LootReward> rewards = new List<LootReward>();
}
