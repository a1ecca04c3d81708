/*
 * Adds a whole-number percentLess read from XML to the base fields, and maps this description to
 * LessIciclePowerup. That component reaches the value through its typed description property.
 */
using System.Xml.Linq;
using UnityEngine;

namespace Powerups
{
	public class LessIciclePowerupDescription : PowerupDescription
	{
		public int percentLess;
		
		public LessIciclePowerupDescription ()
		{
		}
		
		public override void InitializeFromXml (XElement element)
		{
			base.InitializeFromXml (element);
			
			// A missing attribute gives 0.
			percentLess = ParseIntXmlAttribute(element, "percentLess", 0);
		}
		
		public override ActivePowerup AddActivePowerupComponent (GameObject gameObject)
		{
			return gameObject.AddComponent<LessIciclePowerup>();
		}
		
		public override ActivePowerup GetActivePowerupComponent (GameObject gameObject)
		{
			return gameObject.GetComponent<LessIciclePowerup>();
		}
	}
}
