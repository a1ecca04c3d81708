using System.Collections.Generic;
using System.Xml.Linq;

/// <summary>
/// Pickups of one group with their weights, each child &lt;Entry pickupId="…" weight="…"/&gt;.
/// RefreshWeight totals the weights that GetGamePickup picks by.
/// </summary>
public class PickupGroupDescription : Description
{
	private List<int> pickupIds = new List<int>();
	private List<float> weights = new List<float>();
	private float totalWeight;
	
	public override void InitializeFromXml(XElement element)
	{
		base.InitializeFromXml(element);
		
		foreach (XElement entryElement in element.Elements("Entry"))
		{
			pickupIds.Add(ParseIntXmlAttribute(entryElement, "pickupId", 0));
			weights.Add(ParseFloatXmlAttribute(entryElement, "weight", 1));
		}
	}
	
	public void RefreshWeight(LevelContext levelContext)
	{
		totalWeight = 0;
		foreach (float weight in weights)
		{
			totalWeight += weight;
		}
	}
	
	public GamePickupDescription GetGamePickup()
	{
		int index = Utils.MathUtils.PickWeightedIndex(weights, totalWeight);
		
		return DescriptionDatabase.FindDescription<GamePickupDescription>(pickupIds[index]);
	}
}
