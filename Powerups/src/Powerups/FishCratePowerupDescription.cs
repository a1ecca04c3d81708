/*
 * Adds a defaultFishCount read from XML to the base fields, and maps this description to
 * FishCratePowerup, which pays out that count after upgrades.
 */
using System.Xml.Linq;
using UnityEngine;

namespace Powerups
{
	public class FishCratePowerupDescription : PowerupDescription
	{
		public int defaultFishCount;
		
		public FishCratePowerupDescription ()
		{
		}
		
		public override void InitializeFromXml (XElement element)
		{
			base.InitializeFromXml (element);
			
			// A missing attribute gives 0.
			defaultFishCount = ParseIntXmlAttribute(element, "defaultFishCount", 0);
		}
		
		public override ActivePowerup AddActivePowerupComponent (GameObject gameObject)
		{
			return gameObject.AddComponent<FishCratePowerup>();
		}
		
		public override ActivePowerup GetActivePowerupComponent (GameObject gameObject)
		{
			return gameObject.GetComponent<FishCratePowerup>();
		}
	}
}
