using System.Xml.Linq;

/// <summary>
/// An upgrade the player buys in levels, counted by its stack, up to maxLevel. Each level adds
/// amountPerLevel to the value it upgrades.
/// </summary>
public class StatUpgradeDescription : ItemDescription
{
	public float amountPerLevel;
	
	public StatUpgradeDescription()
	{
		AddItemComponentDescription<StackableDescription>(1);
	}
	
	public override void InitializeFromXml(XElement element)
	{
		base.InitializeFromXml(element);
		
		amountPerLevel = ParseFloatXmlAttribute(element, "amountPerLevel", 0);
		GetItemComponentDescription<StackableDescription>().maxCount = ParseIntXmlAttribute(element, "maxLevel", 0);
	}
	
	public float GetUpgradedValue(float value, int level)
	{
		return value + amountPerLevel * level;
	}
}
