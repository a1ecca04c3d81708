using System.Collections.Generic;
using System.Xml.Linq;

/// <summary>
/// A box whose loot is one of its rewards, each child &lt;Reward itemId="…" weight="…"/&gt;, picked
/// by weight.
/// </summary>
public class MysteryBoxDescription : Description
{
	private List<int> rewardItemIds = new List<int>();
	private List<float> rewardWeights = new List<float>();
	private float totalWeight;
	
	public override void InitializeFromXml(XElement element)
	{
		base.InitializeFromXml(element);
		
		foreach (XElement rewardElement in element.Elements("Reward"))
		{
			rewardItemIds.Add(ParseIntXmlAttribute(rewardElement, "itemId", 0));
			rewardWeights.Add(ParseFloatXmlAttribute(rewardElement, "weight", 1));
			totalWeight += rewardWeights[rewardWeights.Count - 1];
		}
	}
	
	public Loot CreateLoots()
	{
		int index = Utils.MathUtils.PickWeightedIndex(rewardWeights, totalWeight);
		
		Loot loot = new Loot();
		loot.rewards.Add(new LootItemReward(DescriptionDatabase.FindDescription<ItemDescription>(rewardItemIds[index])));
		
		return loot;
	}
}
