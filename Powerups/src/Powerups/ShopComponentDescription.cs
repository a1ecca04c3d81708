/*
 * Marks a powerup as sold in the shop and holds its shop text from XML. It creates no runtime item
 * component.
 */
using System.Xml.Linq;
using UnityEngine;

namespace Powerups
{
	public class ShopComponentDescription : ItemComponentDescription
	{
		public string description;
		
		public ShopComponentDescription ()
		{
		}
		
		public override void InitializeFromXml (XElement element)
		{
			base.InitializeFromXml (element);
		
			description = ParseStringXmlAttribute(element, "description", null);
		}
		
		public override Item.ItemComponent CreateComponent ()
		{
			return null;
		}
	}
}
